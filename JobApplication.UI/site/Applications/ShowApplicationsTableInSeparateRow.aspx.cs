using JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow;

namespace JobApplication.UI
{
    // The list of applications, each row opening a separate row with its education and employment history.
    public class ShowApplicationsTableInSeparateRow : BaseApplicationPage
    {
        protected override void LoadData()
        {
            ApplicationsTableControl table = (ApplicationsTableControl)FindControlRecursively("ApplicationsTableControl");
            table.LoadData();
            table.DataBind();
        }

        // The search box's type-ahead: the values that match what the user typed.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
        {
            return new ApplicationsTableControl().GetAutoCompletionList_ApplicationsSearch(prefixText, count);
        }
    }
}
