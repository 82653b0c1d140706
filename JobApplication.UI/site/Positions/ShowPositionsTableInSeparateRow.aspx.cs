using JobApplication.UI.Controls.ShowPositionsTableInSeparateRow;

namespace JobApplication.UI
{
    // The list of positions, each row opening into a separate row with its job openings: search,
    // filter, sort, page, delete and export them.
    public class ShowPositionsTableInSeparateRow : BaseApplicationPage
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
