namespace JobApplication.UI.Controls.SelectApplications
{
public class ApplicationsRecordControl : BaseApplicationsRecordControl
{
  // To customize, override this method in BaseApplicationsRecordControl.
}

}
