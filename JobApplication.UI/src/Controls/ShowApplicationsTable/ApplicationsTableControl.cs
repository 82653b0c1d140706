namespace JobApplication.UI.Controls.ShowApplicationsTable
{
    /// <summary>
    /// Table control for the applications list; it adds no members, so all table behaviour comes
    /// from the base table class.
    /// </summary>
    public class ApplicationsTableControl : BaseApplicationsTableControl
    {
    }
}
