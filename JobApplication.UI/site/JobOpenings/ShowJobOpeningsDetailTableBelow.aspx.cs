using JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow;

namespace JobApplication.UI
{
    // The list of job openings, with the applications of the selected one in a table below it.
    public class ShowJobOpeningsDetailTableBelow : BaseApplicationPage
    {
        protected override void LoadData()
        {
            JobOpeningsTableControl table = (JobOpeningsTableControl)FindControlRecursively("JobOpeningsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
