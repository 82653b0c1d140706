/*
 * Declares an empty row-control subclass, so all its members and behavior are inherited from
 * BaseApplicationsTableControlRow.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace JobApplication.UI.Controls.ShowApplicationsRecordInTable
{
/// <summary>
/// With no body, any member added here extends or overrides the base row.
/// </summary>
public class ApplicationsTableControlRow : JobApplication.UI.Controls.ShowApplicationsRecordInTable.BaseApplicationsTableControlRow
{
}
  
}
