using System.Web.UI;
using JobApplication.UI.Controls.SearchEditApplications;

namespace JobApplication.UI
{
    // Finds one application (by first or last name, else ?Applications=<key>) and edits it with its
    // education and employment history rows: Save stores the application and then its rows in one
    // transaction and stays on the page.
    public class SearchEditApplications : BaseApplicationPage
    {
        // The record first: the two tables take their application from it.
        protected override void LoadData()
        {
            ApplicationsRecordControl record = (ApplicationsRecordControl)FindControlRecursively("ApplicationsRecordControl");
            record.LoadData();
            record.DataBind();
            EducationTableControl education = (EducationTableControl)FindControlRecursively("EducationTableControl");
            education.LoadData();
            education.DataBind();
            EmploymentHistoryTableControl employment = (EmploymentHistoryTableControl)FindControlRecursively("EmploymentHistoryTableControl");
            employment.LoadData();
            employment.DataBind();
        }

        // When the save fails, the message is shown and the user's input stays on the page.
        protected void SaveButton_Click(object sender, ImageClickEventArgs e)
        {
            Save(sender, () =>
            {
                ((ApplicationsRecordControl)FindControlRecursively("ApplicationsRecordControl")).SaveData();
                ((EducationTableControl)FindControlRecursively("EducationTableControl")).SaveData();
                ((EmploymentHistoryTableControl)FindControlRecursively("EmploymentHistoryTableControl")).SaveData();
            });
        }
    }
}
