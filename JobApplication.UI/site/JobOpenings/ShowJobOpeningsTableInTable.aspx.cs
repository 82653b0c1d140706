using JobApplication.UI.Controls.ShowJobOpeningsTableInTable;

namespace JobApplication.UI
{
    // The list of job openings, each with the table of its applications: filter, sort, page, delete and export them.
    public class ShowJobOpeningsTableInTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
