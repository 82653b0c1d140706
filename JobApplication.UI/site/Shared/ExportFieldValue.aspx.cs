using System;
using BaseClasses.Data;

namespace JobApplication.UI
{
    // Sends one field of one record (an image of a row): ?Table=...&Field=...&Record=<key>, each
    // value encrypted as Encrypt does.
    public class ExportFieldValue : BaseApplicationPage
    {
        protected override void OnLoad(EventArgs e)
        {
            BaseTable table = GetTable(Decrypt(Request.QueryString["Table"]));
            BaseColumn column = table.TableDefinition.ColumnList.GetByUniqueName(Decrypt(Request.QueryString["Field"]));
            BaseRecord record = table.GetRecordData(Decrypt(Request.QueryString["Record"]), false);
            Response.Clear();
            Response.ContentType = "text/plain";
            Response.Write(record.GetValue(column).ToString());
            Response.End();
        }
    }
}
