// Stand-in for the ReportTools library: writes the report as an RTF document that Word opens
// (landscape A4, the title, then a table of a header row and one row per WriteRow, "Page N" footer).
using System.Text;
using ReportTools.Shared;

namespace ReportTools.ReportCreator
{
    public class WordReport : ReportBase
    {
        private const int PageWidth = 16838;  // twips
        private const int PageHeight = 11906;
        private const int Margin = 720;

        /// <summary>Builds the RTF document.</summary>
        public void save()
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}").Append('\n');
            rtf.Append(@"\paperw").Append(PageWidth).Append(@"\paperh").Append(PageHeight).Append(@"\landscape")
                .Append(@"\margl").Append(Margin).Append(@"\margr").Append(Margin)
                .Append(@"\margt").Append(Margin).Append(@"\margb").Append(Margin).Append('\n');
            rtf.Append(@"{\footer\pard\qc\fs18 ").Append(Escape(PageLabel)).Append(@" \chpgn\par}").Append('\n');
            rtf.Append(@"\pard\sa200\b\fs28 ").Append(Escape(Title)).Append(@"\b0\fs20\par").Append('\n');

            if (Columns.Count > 0)
            {
                float[] shares = ColumnShares();
                int[] edges = new int[shares.Length];
                float x = 0f;
                for (int i = 0; i < shares.Length; i++)
                {
                    x += shares[i] * (PageWidth - 2 * Margin);
                    edges[i] = (int)x;
                }
                RowStart(rtf, edges, true);
                foreach (Column column in Columns)
                {
                    CellText(rtf, column.Header, column.HeaderAlign, true);
                }
                rtf.Append(@"\row").Append('\n');
                foreach (Cell[] row in Rows)
                {
                    RowStart(rtf, edges, false);
                    foreach (Cell cell in row)
                    {
                        CellText(rtf, cell.Text, cell.Align, false);
                    }
                    rtf.Append(@"\row").Append('\n');
                }
            }
            rtf.Append(@"\pard\par}").Append('\n');
            Finish(Encoding.ASCII.GetBytes(rtf.ToString()));
        }

        /// <summary>A table row definition: cells with single borders ending at the given edges; the header row repeats on each page.</summary>
        private static void RowStart(StringBuilder rtf, int[] edges, bool header)
        {
            rtf.Append(@"\trowd\trgaph72");
            if (header)
            {
                rtf.Append(@"\trhdr");
            }
            foreach (int edge in edges)
            {
                rtf.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx").Append(edge);
            }
            rtf.Append('\n');
        }

        private static void CellText(StringBuilder rtf, string text, ReportEnum.Align align, bool bold)
        {
            rtf.Append(@"\pard\intbl");
            rtf.Append(align == ReportEnum.Align.Right ? @"\qr" : align == ReportEnum.Align.Center ? @"\qc" : @"\ql");
            rtf.Append(bold ? @"{\b " : " ").Append(Escape(text)).Append(bold ? "}" : "").Append(@"\cell").Append('\n');
        }

        /// <summary>RTF text: \ { } escaped, control characters as spaces, non-ASCII as \uN?.</summary>
        private static string Escape(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    escaped.Append('\\').Append(c);
                }
                else if (c < 32)
                {
                    escaped.Append(' ');
                }
                else if (c > 126)
                {
                    escaped.Append(@"\u").Append((short)c).Append('?');
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }
    }
}
