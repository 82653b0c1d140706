using JobApplication.UI.Controls.SearchJobOpenings;

namespace JobApplication.UI
{
    // Searches for a job opening by department, position and open date, and lists its applications.
    public class SearchJobOpenings : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsRecordControl record = (JobOpeningsRecordControl)FindControlRecursively("JobOpeningsRecordControl");
            record.LoadData();
            record.DataBind();
        }
    }
}
