using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using BaseClasses.Data;

namespace JobApplication.UI
{
    // The import window of the Import buttons (?TableName=<table>, encrypted): each row of the
    // chosen CSV file becomes a record of the table, all in one transaction; then the window
    // closes and the page that opened it reloads its data.
    public class SelectFileToImport : BaseApplicationPage
    {
        private BaseTable Table
        {
            get { return GetTable(Decrypt(Request.QueryString["TableName"])); }
        }

        protected override void LoadData()
        {
            ((Literal)FindControlRecursively("TableName")).Text = HttpUtility.HtmlEncode(Table.TableDefinition.Name);
        }

        // The same form sent twice (a double-click on Import) imports once: Save skips a refresh.
        protected void ImportButton_Click(object sender, EventArgs e)
        {
            if (Save(sender, Import)) CloseWindow(true);
        }

        private void Import()
        {
            FileUpload file = (FileUpload)FindControlRecursively("ImportFile");
            List<string[]> rows = ReadCsv(new StreamReader(file.FileContent, Encoding.UTF8).ReadToEnd());
            if (rows.Count == 0) throw new Exception("Please choose a CSV file that holds a header row.");
            BaseColumn[] columns = HeaderColumns(rows[0]);
            for (int i = 1; i < rows.Count; i++)
            {
                try
                {
                    BaseRecord record = (BaseRecord)Table.CreateRecord();
                    for (int c = 0; c < columns.Length && c < rows[i].Length; c++)
                        record.Parse(ForeignKeyValue(columns[c], rows[i][c]), columns[c]);
                    record.Save();
                }
                catch (Exception ex)
                {
                    throw new Exception("Row " + (i + 1) + " of the file: " + ex.Message);
                }
            }
        }

        // The columns named in the header row, by their display names (as the export writes them)
        // or their code names.
        private BaseColumn[] HeaderColumns(string[] header)
        {
            BaseColumn[] columns = new BaseColumn[header.Length];
            for (int c = 0; c < header.Length; c++)
            {
                foreach (BaseColumn column in Table.TableDefinition.ColumnList)
                    if (string.Equals(column.Name, header[c].Trim(), StringComparison.OrdinalIgnoreCase)) columns[c] = column;
                if (columns[c] == null) columns[c] = Table.TableDefinition.ColumnList.GetByUniqueName(header[c].Trim());
                if (columns[c] == null)
                    throw new Exception("Row 1 of the file: " + header[c] + " is not a column of " + Table.TableDefinition.Name + ".");
            }
            return columns;
        }

        // A foreign key exported as its parent's shown value (a department's name) is read back as
        // the parent's key.
        private static string ForeignKeyValue(BaseColumn column, string text)
        {
            double number;
            if (string.IsNullOrEmpty(column.ForeignKeyDisplayColumn) || text.Trim().Length == 0 || double.TryParse(text, out number))
                return text;
            BaseTable parent = GetTable(column.ForeignKeyTableClassName);
            BaseColumn shown = parent.TableDefinition.ColumnList.GetByUniqueName(column.ForeignKeyDisplayColumn);
            WhereClause wc = new WhereClause();
            wc.iAND(shown, BaseFilter.ComparisonOperator.EqualsTo, ForeignKeyValue(shown, text));
            ArrayList found = parent.GetRecordList(wc.GetFilter(), null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
            if (found.Count == 0)
                throw new FormatException("No " + parent.TableDefinition.Name + " record has " + shown.Name + " '" + text + "'.");
            return ((BaseRecord)found[0]).GetID().ToString();
        }

        // The rows of a CSV text: fields separated by commas, quoted where they hold a comma, a quote
        // (doubled) or a line break.
        private static List<string[]> ReadCsv(string text)
        {
            List<string[]> rows = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else field.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(field.ToString()); field.Length = 0; }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    fields.Add(field.ToString());
                    field.Length = 0;
                    if (fields.Count > 1 || fields[0].Length > 0) rows.Add(fields.ToArray());
                    fields.Clear();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                rows.Add(fields.ToArray());
            }
            return rows;
        }
    }
}
