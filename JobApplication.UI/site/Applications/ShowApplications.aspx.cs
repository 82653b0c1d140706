using JobApplication.UI.Controls.ShowApplications;

namespace JobApplication.UI
{
    // One application, read only, with its education and employment history.
    public class ShowApplications : BaseApplicationPage
    {
        protected override void LoadData()
        {
            ApplicationsRecordControl record = (ApplicationsRecordControl)FindControlRecursively("ApplicationsRecordControl");
            record.LoadData();
            record.DataBind();
        }
    }
}
