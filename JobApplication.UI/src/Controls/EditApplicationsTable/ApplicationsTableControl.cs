namespace JobApplication.UI.Controls.EditApplicationsTable
{
	/// <summary>
	/// The page-specific subclass adds nothing, so all loading, editing, paging and saving
	/// behaviour comes from BaseApplicationsTableControl. Overrides placed here change that
	/// behaviour for this table.
	/// </summary>
	public class ApplicationsTableControl : BaseApplicationsTableControl
	{
	}
}
