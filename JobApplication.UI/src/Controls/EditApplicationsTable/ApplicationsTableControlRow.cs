/*
 * Defines a row type whose only member, a parameterless constructor, defers to its base class.
 */
namespace JobApplication.UI.Controls.EditApplicationsTable
{
  
  public class ApplicationsTableControlRow : BaseApplicationsTableControlRow
  {
        
        public ApplicationsTableControlRow()
            : base()
        {
        }
  }
}
