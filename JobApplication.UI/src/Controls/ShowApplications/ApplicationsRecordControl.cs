namespace JobApplication.UI.Controls.ShowApplications
{
public class ApplicationsRecordControl : BaseApplicationsRecordControl
{
  // To customize, override this method in BaseApplicationsRecordControl.
}

}
