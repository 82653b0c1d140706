/*
 * Row of the applications table, adding nothing to BaseApplicationsTableControlRow.
 */
namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
public class ApplicationsTableControlRow : BaseApplicationsTableControlRow
{
}
}
