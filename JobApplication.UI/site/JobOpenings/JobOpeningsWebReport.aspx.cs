using JobApplication.UI.Controls.JobOpeningsWebReport;

namespace JobApplication.UI
{
    // The read-only report of all job openings, with their number of applications and whether they are still open.
    public class JobOpeningsWebReport : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
