using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using JobApplication.Data;
using JobApplication.Business;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.EmailPositionsTable
{
/// <summary>
/// Custom behaviour goes here or in overrides, so that BasePositionsTableControl can be rebuilt
/// without losing it.
/// </summary>
public class PositionsTableControl : BasePositionsTableControl
{
		//  The BasePositionsTableControl implements most of the functionality in the PositionsTableControl.  
		// You can customize the behavior by (1) modifying this file, (2) overriding methods of the base class,
		// or (3) writing code in PositionsTableControlRow.  Before performing any of this customization, we 
        // 	encourage you to run the application and experiment with the various features.
		
        public PositionsTableControl()
        {
            
        }

}
  
}
