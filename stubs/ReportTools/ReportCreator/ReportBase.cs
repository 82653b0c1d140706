// Stand-in for the ReportTools library: the column and row bookkeeping shared by PDFReport and WordReport.
using System;
using System.Collections.Generic;
using ReportTools.Shared;

namespace ReportTools.ReportCreator
{
    /// <summary>
    /// The columns declared with AddColumn and the rows filled with AddData and WriteRow. The derived
    /// reports lay these out when they are finished; the template file is not read.
    /// </summary>
    public abstract class ReportBase
    {
        /// <summary>A column: its header, the placeholder that AddData names it by, and its relative width.</summary>
        protected class Column
        {
            public string Header;
            public ReportEnum.Align HeaderAlign;
            public string Format;
            public ReportEnum.Align DetailAlign;
            public float Width;
        }

        /// <summary>One cell of a written row.</summary>
        protected class Cell
        {
            public string Text;
            public ReportEnum.Align Align;
        }

        private readonly List<Column> columns = new List<Column>();
        private readonly List<Cell[]> rows = new List<Cell[]>();
        private readonly Dictionary<int, Cell> currentRow = new Dictionary<int, Cell>();
        private byte[] document;

        protected ReportBase()
        {
        }

        /// <summary>The layout template the callers name; the stand-in builds the layout from the columns instead.</summary>
        public string SpecificReportFileName { get; set; }

        public string Title { get; set; }

        /// <summary>The localized word "Page" for the page footer.</summary>
        public string Page { get; set; }

        public string ApplicationPath { get; set; }

        /// <summary>The finished document; available after Close (PDF) or save (Word).</summary>
        public byte[] ReportInByteArray
        {
            get
            {
                if (document == null)
                {
                    throw new InvalidOperationException("The report is not finished yet.");
                }
                return document;
            }
        }

        public void AddColumn(string header, ReportEnum.Align headerAlign, string format, ReportEnum.Align detailAlign, float width)
        {
            columns.Add(new Column
            {
                Header = header ?? "",
                HeaderAlign = headerAlign,
                Format = format,
                DetailAlign = detailAlign,
                Width = Math.Max(width, 0f)
            });
        }

        /// <summary>Sets the current row's cell in the column with this placeholder, cut to maxLength characters.</summary>
        public void AddData(string format, string value, ReportEnum.Align align, int maxLength)
        {
            int index = columns.FindIndex(c => c.Format == format);
            if (index < 0)
            {
                return;  // no such column: the value has nowhere to go
            }
            value = value ?? "";
            if (maxLength > 0 && value.Length > maxLength)
            {
                value = value.Substring(0, maxLength);
            }
            currentRow[index] = new Cell { Text = value, Align = align };
        }

        public void AddData(string format, string value, ReportEnum.Align align)
        {
            AddData(format, value, align, 0);
        }

        /// <summary>Writes the current row (empty cells where no data was added) and starts a new one.</summary>
        public void WriteRow()
        {
            Cell[] row = new Cell[columns.Count];
            for (int i = 0; i < row.Length; i++)
            {
                Cell cell;
                if (!currentRow.TryGetValue(i, out cell))
                {
                    cell = new Cell { Text = "", Align = ReportEnum.Align.NotSet };
                }
                if (cell.Align == ReportEnum.Align.NotSet)
                {
                    cell.Align = columns[i].DetailAlign;
                }
                row[i] = cell;
            }
            rows.Add(row);
            currentRow.Clear();
        }

        protected IList<Column> Columns
        {
            get { return columns; }
        }

        protected IList<Cell[]> Rows
        {
            get { return rows; }
        }

        protected string PageLabel
        {
            get { return string.IsNullOrEmpty(Page) ? "Page" : Page; }
        }

        /// <summary>Each column's share of the table width, in proportion to the widths given (equal when none).</summary>
        protected float[] ColumnShares()
        {
            float total = 0f;
            foreach (Column column in columns)
            {
                total += column.Width;
            }
            float[] shares = new float[columns.Count];
            for (int i = 0; i < shares.Length; i++)
            {
                shares[i] = total > 0f ? columns[i].Width / total : 1f / shares.Length;
            }
            return shares;
        }

        protected void Finish(byte[] bytes)
        {
            document = bytes;
        }
    }
}
