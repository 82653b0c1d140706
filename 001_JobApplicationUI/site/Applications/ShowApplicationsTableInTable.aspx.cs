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
    }
}
