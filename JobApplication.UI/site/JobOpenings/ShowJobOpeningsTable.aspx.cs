using JobApplication.UI.Controls.ShowJobOpeningsTable;

namespace JobApplication.UI
{
    // The list of job openings: filter them by department and position, sort, page, delete and export them.
    public class ShowJobOpeningsTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
