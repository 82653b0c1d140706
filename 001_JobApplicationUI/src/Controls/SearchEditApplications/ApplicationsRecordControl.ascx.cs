namespace JobApplication.UI.Controls.SearchEditApplications
{
  using BaseClasses.Data;
  using JobApplication.Business;


  /// <summary>
  /// ApplicationsRecordControl Record based user control.
  /// </summary>
  
  public class ApplicationsRecordControl : BaseApplicationsRecordControl
  {
        // The BaseApplicationsRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in the record control.
  }
}
