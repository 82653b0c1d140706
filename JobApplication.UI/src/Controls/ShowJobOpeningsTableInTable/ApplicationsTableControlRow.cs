/*
 * Empty subclass; all row behavior comes from BaseApplicationsTableControlRow unchanged.
 */
namespace JobApplication.UI.Controls.ShowJobOpeningsTableInTable
{
  #region Section 1: Place your customizations here

  
  public class ApplicationsTableControlRow : BaseApplicationsTableControlRow { }    
  #endregion
}
