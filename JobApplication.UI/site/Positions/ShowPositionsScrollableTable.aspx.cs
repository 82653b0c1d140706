using JobApplication.UI.Controls.ShowPositionsScrollableTable;

namespace JobApplication.UI
{
    // The list of positions in a scrollable grid, 50 a page: search,
    // filter, sort, page, delete and export them.
    public class ShowPositionsScrollableTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            PositionsTableControl table = (PositionsTableControl)FindControlRecursively("PositionsTableControl");
            table.LoadData();
            table.DataBind();
        }

        // The search box's type-ahead: the values that match what the user typed.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAutoCompletionList_PositionsSearch(string prefixText, int count)
        {
            return new PositionsTableControl().GetAutoCompletionList_PositionsSearch(prefixText, count);
        }
    }
}
