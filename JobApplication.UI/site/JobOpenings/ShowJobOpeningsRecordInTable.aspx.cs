using JobApplication.UI.Controls.ShowJobOpeningsRecordInTable;

namespace JobApplication.UI
{
    // The list of job openings, each with its department and position records: filter, sort, page, delete and export them.
    public class ShowJobOpeningsRecordInTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
