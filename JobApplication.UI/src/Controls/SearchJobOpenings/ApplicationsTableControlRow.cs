namespace JobApplication.UI.Controls.SearchJobOpenings
{
  /// <summary>
  /// Adds no members, so every row behaviour comes from BaseApplicationsTableControlRow.
  /// </summary>
  public class ApplicationsTableControlRow : BaseApplicationsTableControlRow
  {
    
      // To customize, override properties, override methods, and override events.
    
  }
}
