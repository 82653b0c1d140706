namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
/// <summary>
/// Adds nothing; all behaviour comes from BaseJobOpeningsTableControl, and overrides placed here
/// change it for this table.
/// </summary>
public class JobOpeningsTableControl : BaseJobOpeningsTableControl
{
}
}
