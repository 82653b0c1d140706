using JobApplication.UI.Controls.ShowApplicationsRecordInTable;

namespace JobApplication.UI
{
    // The list of applications, each row with its job opening: search, filter, sort, page, delete and export them.
    public class ShowApplicationsRecordInTable : BaseApplicationPage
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
