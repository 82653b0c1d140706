/*
 * Exports a table's filtered and sorted data to CSV or Excel by passing each request to a CSV
 * exporter and an Excel exporter. Which exporters exist depends on the constructor. Only the
 * three-argument form builds an Excel exporter. The other two forms build only a CSV exporter,
 * limited to the given columns and optionally given a header. AddColumn and ExportToExcel quietly
 * do nothing when no Excel exporter was built.
 */
using BaseClasses.Data;
using System.Web;

namespace JobApplication
{
    /// <summary>
    /// This class can export the data of a table to CSV or Excel,
    /// optionally limited to an array of columns.
    /// </summary>
    public class ExportData
    {
        private ExportDataToCSV _exportDataToCSV;
        private ExportDataToExcel _exportDataToExcel;

        /// <summary>
        /// Builds no Excel exporter, so Excel calls on an instance made this way have no effect.
        /// </summary>
        public ExportData(BaseTable tbl, WhereClause wc, OrderBy orderBy, BaseColumn[] columns)
        {
            this._exportDataToCSV = new ExportDataToCSV(tbl, wc, orderBy, columns);
        }

        public ExportData(BaseTable tbl, WhereClause wc, OrderBy orderBy)
        {
            this._exportDataToCSV = new ExportDataToCSV(tbl, wc, orderBy);
            this._exportDataToExcel = new ExportDataToExcel(tbl, wc, orderBy);
        }

        public ExportData(BaseTable tbl, WhereClause wc, OrderBy orderBy, BaseColumn[] columns, string header)
        {
            this._exportDataToCSV = new ExportDataToCSV(tbl, wc, orderBy, columns, header);
        }

        public void AddColumn(ExcelColumn col)
        {
            if (_exportDataToExcel != null)
            {
                this._exportDataToExcel.AddColumn(col);
            }
        }

        public void ExportToCSV(HttpResponse response)
        {
            if (_exportDataToCSV != null)
            {
                this._exportDataToCSV.Export(response);
            }
        }

        public void ExportToExcel(HttpResponse response)
        {
            if (_exportDataToExcel != null)
            {
                this._exportDataToExcel.Export(response);
            }
        }
    }
}
