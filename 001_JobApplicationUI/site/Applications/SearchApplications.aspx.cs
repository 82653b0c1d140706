using JobApplication.UI.Controls.SearchApplications;

namespace JobApplication.UI
{
    // Search applications and browse the matches one record a page, with their education and employment history.
    public class SearchApplications : BaseApplicationPage
    {
        protected override void LoadData()
        {
            ApplicationsRecordControl record = (ApplicationsRecordControl)FindControlRecursively("ApplicationsRecordControl");
            record.LoadData();
            record.DataBind();
        }
    }
}
