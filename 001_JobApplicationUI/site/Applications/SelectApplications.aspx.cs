using JobApplication.UI.Controls.SelectApplications;

namespace JobApplication.UI
{
    // Page through all applications one at a time, with their education and employment history.
    public class SelectApplications : BaseApplicationPage
    {
        protected override void LoadData()
        {
            ApplicationsRecordControl record = (ApplicationsRecordControl)FindControlRecursively("ApplicationsRecordControl");
            record.LoadData();
            record.DataBind();
        }
    }
}
