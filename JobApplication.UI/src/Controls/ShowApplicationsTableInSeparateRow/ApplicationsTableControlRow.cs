namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
  /// <summary>
  /// Empty subclass that serves as the place to override members of BaseApplicationsTableControlRow.
  /// </summary>
  public class ApplicationsTableControlRow : BaseApplicationsTableControlRow
  {
  }

}
