/*
 * Defines a row class that adds nothing to BaseApplicationsTableControlRow, so its behaviour comes
 * from that base class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace JobApplication.UI.Controls.ShowApplicationsTableInTable
{
  public class ApplicationsTableControlRow : BaseApplicationsTableControlRow
  {
    /// <summary>
    /// The empty constructor just runs the base class's parameterless constructor.
    /// </summary>
    public ApplicationsTableControlRow()
    {
    }
  }
}
