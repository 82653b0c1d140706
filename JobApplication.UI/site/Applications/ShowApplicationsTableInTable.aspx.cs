using JobApplication.UI.Controls.ShowApplicationsTableInTable;

namespace JobApplication.UI
{
    // The list of applications, each row holding its education and employment history.
    public class ShowApplicationsTableInTable : BaseApplicationPage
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
