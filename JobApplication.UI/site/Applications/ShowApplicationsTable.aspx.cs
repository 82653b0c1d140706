using JobApplication.UI.Controls.ShowApplicationsTable;

namespace JobApplication.UI
{
    // The list of applications: search, filter, sort, page, delete and export them.
    public class ShowApplicationsTable : BaseApplicationPage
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
