using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace JobApplication
{
    /// <summary>
    /// Sends a table's records, for the given where and order clauses, to the browser as a CSV
    /// file: a header line of the columns' display names (or the given header), then a line a
    /// record with each field as it is shown.
    /// </summary>
    public class ExportDataToCSV
    {
        private DataForExport _data;
        private string _header;

        public ExportDataToCSV(BaseTable tbl, WhereClause wc, OrderBy orderBy, BaseColumn[] columns)
        {
            _data = new DataForExport(tbl, wc, orderBy, columns ?? tbl.TableDefinition.Columns);
        }

        public ExportDataToCSV(BaseTable tbl, WhereClause wc, OrderBy orderBy)
            : this(tbl, wc, orderBy, null)
        {
        }

        public ExportDataToCSV(BaseTable tbl, WhereClause wc, OrderBy orderBy, BaseColumn[] columns, string header)
            : this(tbl, wc, orderBy, columns)
        {
            _header = header;
        }

        public string ToCSV()
        {
            StringBuilder csv = new StringBuilder();
            List<string> cells = new List<string>();
            foreach (BaseColumn col in _data.ColumnList)
            {
                if (_data.IncludeInExport(col)) cells.Add(Quote(col.Name));
            }
            csv.Append(_header ?? string.Join(",", cells.ToArray())).Append("\r\n");

            ArrayList rows;
            while ((rows = _data.GetRows(500)) != null && rows.Count > 0)
            {
                foreach (BaseRecord rec in rows)
                {
                    cells.Clear();
                    foreach (BaseColumn col in _data.ColumnList)
                    {
                        if (_data.IncludeInExport(col)) cells.Add(Quote(rec.Format(col)));
                    }
                    csv.Append(string.Join(",", cells.ToArray())).Append("\r\n");
                }
            }
            return csv.ToString();
        }

        public void Export(HttpResponse response)
        {
            NetUtils.WriteResponseBinaryAttachment(response, _data.Title + ".csv", Encoding.UTF8.GetBytes(ToCSV()), 0, true);
        }

        // A field that holds a comma, a quote or a line break is put in quotes, with its quotes doubled.
        private static string Quote(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
