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

        // The search box's type-ahead: the values that match what the user typed.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAutoCompletionList_ApplicationsSearch(string prefixText, int count)
        {
            return new ApplicationsRecordControl().GetAutoCompletionList_ApplicationsSearch(prefixText, count);
        }
    }
}
