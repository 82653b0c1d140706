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
    }
}
