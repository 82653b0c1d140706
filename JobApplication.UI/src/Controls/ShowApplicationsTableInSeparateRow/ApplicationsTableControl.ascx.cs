/*
 * Declares the concrete applications table control as an empty subclass of
 * BaseApplicationsTableControl, so all of its behaviour comes from that base class.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BaseClasses;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
  public class ApplicationsTableControl : BaseApplicationsTableControl
  {
        
      // To customize, override this method in ApplicationsTableControl.
      public ApplicationsTableControl()
      {
      }
  
  }

}
