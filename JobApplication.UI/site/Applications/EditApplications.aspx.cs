using System.Web.UI;
using JobApplication.UI.Controls.EditApplications;

namespace JobApplication.UI
{
    // One application (?Applications=<key>) with its education and employment history rows: Save stores
    // the application and then its rows in one transaction and returns to the page the user came
    // from; Cancel returns without saving.
    public class EditApplications : BaseApplicationPage
    {
        private const string ListUrl = "../Applications/ShowApplicationsTable.aspx";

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

        protected void SaveButton_Click(object sender, ImageClickEventArgs e)
        {
            SaveAndReturn(sender, () =>
            {
                ((ApplicationsRecordControl)FindControlRecursively("ApplicationsRecordControl")).SaveData();
                ((EducationTableControl)FindControlRecursively("EducationTableControl")).SaveData();
                ((EmploymentHistoryTableControl)FindControlRecursively("EmploymentHistoryTableControl")).SaveData();
            }, ListUrl);
        }

        protected void CancelButton_Click(object sender, ImageClickEventArgs e)
        {
            ReturnToPreviousPage(ListUrl);
        }
    }
}
