// Stand-in for the ReportTools library: writes the report as a plain PDF by hand (landscape A4,
// standard Helvetica fonts in WinAnsi encoding, one line per row, "Page N" at the bottom of each page).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ReportTools.Shared;

namespace ReportTools.ReportCreator
{
    public class PDFReport : ReportBase
    {
        private const float PageWidth = 842f;
        private const float PageHeight = 595f;
        private const float Margin = 36f;
        private const float TitleSize = 14f;
        private const float TextSize = 9f;
        private const float Leading = 12f;
        private const float Padding = 2f;

        /// <summary>Lays out the rows on pages and builds the PDF file.</summary>
        public void Close()
        {
            Finish(WritePdf(LayOutPages()));
        }

        /// <summary>The content stream of each page: title, column headers, as many rows as fit, footer.</summary>
        private List<string> LayOutPages()
        {
            float[] shares = ColumnShares();
            float[] left = new float[shares.Length + 1];
            left[0] = Margin;
            for (int i = 0; i < shares.Length; i++)
            {
                left[i + 1] = left[i] + shares[i] * (PageWidth - 2 * Margin);
            }

            List<string> pages = new List<string>();
            int next = 0;
            do
            {
                StringBuilder page = new StringBuilder();
                float y = PageHeight - Margin - TitleSize;
                Text(page, "F2", TitleSize, Margin, y, Fit(Title, PageWidth - 2 * Margin, TitleSize));
                y -= 2 * Leading;
                for (int i = 0; i < Columns.Count; i++)
                {
                    DrawCell(page, "F2", left[i], left[i + 1], y, Columns[i].Header, Columns[i].HeaderAlign);
                }
                page.Append("0.5 w ").Append(N(Margin)).Append(' ').Append(N(y - 3)).Append(" m ")
                    .Append(N(PageWidth - Margin)).Append(' ').Append(N(y - 3)).Append(" l S\n");
                y -= Leading + 2;
                for (; next < Rows.Count && y >= Margin; next++, y -= Leading)
                {
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        DrawCell(page, "F1", left[i], left[i + 1], y, Rows[next][i].Text, Rows[next][i].Align);
                    }
                }
                string footer = Clean(PageLabel + " " + (pages.Count + 1));
                Text(page, "F1", TextSize, (PageWidth - TextWidth(footer, TextSize)) / 2, Margin / 2, footer);
                pages.Add(page.ToString());
            }
            while (next < Rows.Count);
            return pages;
        }

        /// <summary>Writes text in the column between x0 and x1, cut to fit and aligned.</summary>
        private static void DrawCell(StringBuilder page, string font, float x0, float x1, float y, string text, ReportEnum.Align align)
        {
            float room = x1 - x0 - 2 * Padding;
            text = Fit(text, room, TextSize);
            float x = x0 + Padding;
            if (align == ReportEnum.Align.Right)
            {
                x += room - TextWidth(text, TextSize);
            }
            else if (align == ReportEnum.Align.Center)
            {
                x += (room - TextWidth(text, TextSize)) / 2;
            }
            Text(page, font, TextSize, x, y, text);
        }

        private static void Text(StringBuilder page, string font, float size, float x, float y, string text)
        {
            if (text.Length == 0)
            {
                return;
            }
            page.Append("BT /").Append(font).Append(' ').Append(N(size)).Append(" Tf ")
                .Append(N(x)).Append(' ').Append(N(y)).Append(" Td (").Append(Escape(text)).Append(") Tj ET\n");
        }

        /// <summary>The text in Latin-1 (others as '?', control characters as spaces), cut to the estimated room.</summary>
        private static string Fit(string text, float room, float size)
        {
            text = Clean(text);
            int length = text.Length;
            while (length > 0 && TextWidth(text.Substring(0, length), size) > room)
            {
                length--;
            }
            return text.Substring(0, length);
        }

        private static string Clean(string text)
        {
            StringBuilder clean = new StringBuilder();
            foreach (char c in text ?? "")
            {
                clean.Append(c < 32 ? ' ' : (c > 126 && c < 160) || c > 255 ? '?' : c);
            }
            return clean.ToString();
        }

        /// <summary>A rough Helvetica width: narrow, wide, capital and other characters.</summary>
        private static float TextWidth(string text, float size)
        {
            float width = 0f;
            foreach (char c in text)
            {
                if ("fijlrtI.,;:!|'()[]- ".IndexOf(c) >= 0)
                {
                    width += 0.3f;
                }
                else if ("mwMW@%".IndexOf(c) >= 0)
                {
                    width += 0.9f;
                }
                else if (char.IsUpper(c))
                {
                    width += 0.72f;
                }
                else
                {
                    width += 0.56f;
                }
            }
            return width * size;
        }

        /// <summary>A PDF literal string body: \ ( ) escaped, bytes above 126 as octal escapes.</summary>
        private static string Escape(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '(' || c == ')')
                {
                    escaped.Append('\\').Append(c);
                }
                else if (c > 126)
                {
                    escaped.Append('\\').Append(Convert.ToString(c, 8).PadLeft(3, '0'));
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        private static string N(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>The PDF file: catalog, page tree, fonts, info, then a page and its content per page; xref and trailer.</summary>
        private byte[] WritePdf(List<string> pages)
        {
            List<string> objects = new List<string>();
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                kids.Append(6 + 2 * i).Append(" 0 R ");
            }
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [ " + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Title (" + Escape(Clean(Title)) + ") /Producer (ReportTools stand-in) >>");
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(PageWidth) + " " + N(PageHeight) + "]"
                    + " /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (7 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + pages[i].Length + " >>\nstream\n" + pages[i] + "\nendstream");
            }

            MemoryStream pdf = new MemoryStream();
            Write(pdf, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            long[] offsets = new long[objects.Count];
            for (int i = 0; i < objects.Count; i++)
            {
                offsets[i] = pdf.Length;
                Write(pdf, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = pdf.Length;
            StringBuilder tail = new StringBuilder();
            tail.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in offsets)
            {
                tail.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            tail.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R /Info 5 0 R >>\n")
                .Append("startxref\n").Append(xref).Append("\n%%EOF\n");
            Write(pdf, tail.ToString());
            return pdf.ToArray();
        }

        /// <summary>Writes characters 0-255 as single bytes.</summary>
        private static void Write(MemoryStream stream, string text)
        {
            foreach (char c in text)
            {
                stream.WriteByte((byte)c);
            }
        }
    }
}
