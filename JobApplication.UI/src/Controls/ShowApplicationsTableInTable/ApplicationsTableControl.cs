/*
 * Declares the applications table control, adding nothing beyond what BaseApplicationsTableControl
 * provides.
 */
namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
  

public class ApplicationsTableControl : BaseApplicationsTableControl
{
      

        public ApplicationsTableControl()
        {
        }

  



}

  
}
