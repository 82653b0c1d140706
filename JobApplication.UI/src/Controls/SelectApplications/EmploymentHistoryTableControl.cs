namespace JobApplication.UI.Controls.SelectApplications
{
/// <summary>
/// Left empty so every loading and display step comes from BaseEmploymentHistoryTableControl.
/// </summary>
public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl
{
}

}
