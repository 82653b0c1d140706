using JobApplication.UI.Controls.EditApplicationsTable;

namespace JobApplication.UI
{
    // Applications in an editable grid: add, delete (kept until Save) and edit rows, save them all,
    // search, filter, sort and page them, and open one in EditApplications.
    public class EditApplicationsTable : BaseApplicationPage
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
