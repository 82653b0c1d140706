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
    }
}
