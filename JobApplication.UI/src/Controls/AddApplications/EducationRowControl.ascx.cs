namespace JobApplication.UI.Controls.AddApplications
{
  using BaseClasses.Data;
  using JobApplication.Business;


  /// <summary>
  /// EducationRow Record based user control.
  /// </summary>
  
  public class EducationTableControlRow : BaseEducationTableControlRow
  {
        // The BaseEducationTableControlRow implements the LoadData, DataBind and other
        // methods to load and display the data in a table control row.
      
        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.

  }
}
