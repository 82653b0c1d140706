/*
 * Builds the whole workbook as one string in memory and sends it as a download. The constructor
 * gives DataForExport no columns, and AddColumn appends to its ColumnList, so columns must be
 * added before ToExcelXml or Export reads them. Records are pulled from DataForExport 500 at a
 * time until it returns null or an empty batch.
 */
using System.Collections;
using System.Security;
using System.Text;
using System.Web;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace JobApplication
{
    /// <summary>
    /// Sends a table's records, for the given where and order clauses, to the browser as an Excel
    /// workbook (SpreadsheetML): a header row of the added columns' display names, then a row a
    /// record with each field as it is shown.
    /// </summary>
    public class ExportDataToExcel
    {
        private DataForExport _data;

        public ExportDataToExcel(BaseTable tbl, WhereClause wc, OrderBy orderBy)
        {
            _data = new DataForExport(tbl, wc, orderBy, null);
        }

        public void AddColumn(ExcelColumn col)
        {
            // Columns appear in the order added; each entry must be an ExcelColumn, since
            // ToExcelXml casts every ColumnList entry to one.
            _data.ColumnList.Add(col);
        }

        public string ToExcelXml()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n");
            xml.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n");
            // The sheet name is the export's title, escaped like every cell.
            xml.Append("<Worksheet ss:Name=\"").Append(SecurityElement.Escape(_data.Title)).Append("\"><Table>\r\n<Row>");
            foreach (ExcelColumn col in _data.ColumnList)
            {
                // Header cells are always of type String, with col.ToString() as their text.
                if (_data.IncludeInExport(col)) Cell(xml, "String", col.ToString());
            }
            xml.Append("</Row>\r\n");

            ArrayList rows;
            while ((rows = _data.GetRows(500)) != null && rows.Count > 0)
            {
                foreach (BaseRecord rec in rows)
                {
                    xml.Append("<Row>");
                    foreach (ExcelColumn col in _data.ColumnList)
                    {
                        // IsString picks the cell type; the text is the record's formatted value
                        // of the column's DisplayColumn, so a Number cell holds whatever text that
                        // format produces.
                        if (_data.IncludeInExport(col)) Cell(xml, _data.IsString(col) ? "String" : "Number", rec.Format(col.DisplayColumn));
                    }
                    xml.Append("</Row>\r\n");
                }
            }
            xml.Append("</Table></Worksheet>\r\n</Workbook>\r\n");
            return xml.ToString();
        }

        public void Export(HttpResponse response)
        {
            // The bytes are UTF-8, matching the XML declaration, which names no encoding; the file
            // name is the title plus ".xls".
            NetUtils.WriteResponseBinaryAttachment(response, _data.Title + ".xls", Encoding.UTF8.GetBytes(ToExcelXml()), 0, true);
        }

        private static void Cell(StringBuilder xml, string type, string text)
        {
            // SecurityElement.Escape replaces <, >, &, " and ' so field text cannot break the XML.
            xml.Append("<Cell><Data ss:Type=\"").Append(type).Append("\">").Append(SecurityElement.Escape(text)).Append("</Data></Cell>");
        }
    }
}
