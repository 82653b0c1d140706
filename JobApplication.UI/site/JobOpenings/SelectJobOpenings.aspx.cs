using JobApplication.UI.Controls.SelectJobOpenings;

namespace JobApplication.UI
{
    // Pages through the job openings one at a time, with the opening's department and position: filter and delete them.
    public class SelectJobOpenings : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsRecordControl record = (JobOpeningsRecordControl)FindControlRecursively("JobOpeningsRecordControl");
            record.LoadData();
            record.DataBind();
        }
    }
}
