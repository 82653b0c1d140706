namespace JobApplication.UI.Controls.SearchJobOpenings
{
  /// <summary>
  /// Adds no members, so every behaviour of the searched job opening comes from BaseJobOpeningsRecordControl.
  /// </summary>
  public class JobOpeningsRecordControl : BaseJobOpeningsRecordControl
  {
  }
}
