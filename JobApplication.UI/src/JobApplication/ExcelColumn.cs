/*
 * Pairs a data column with a format string for an Excel export, and both can be replaced after
 * construction. ToString returns the column's name, so DisplayColumn must be non-null when it is
 * called.
 */
using BaseClasses.Data;

namespace JobApplication
{
    public class ExcelColumn
    {
        private BaseColumn _column;
        private string _format;

        public ExcelColumn(BaseColumn col, string format)
        {
            this.DisplayColumn = col;
            this.DisplayFormat = format;
        }

        public BaseColumn DisplayColumn
        {
            get { return _column; }
            set { _column = value; }
        }

        public string DisplayFormat
        {
            get { return _format; }
            set { _format = value; }
        }

        public override string ToString()
        {
            return DisplayColumn.Name;
        }
    }
}
