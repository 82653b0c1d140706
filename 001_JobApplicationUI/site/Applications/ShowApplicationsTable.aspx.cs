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
    }
}
