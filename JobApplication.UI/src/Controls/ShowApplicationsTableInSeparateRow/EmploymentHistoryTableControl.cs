/*
 * Declares EmploymentHistoryTableControl, which adds nothing to BaseEmploymentHistoryTableControl,
 * so all behaviour comes from the base class.
 */
namespace JobApplication.UI.Controls.ShowApplicationsTableInSeparateRow
{
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#region "EmploymentHistoryTableControl Class"

/// <summary>
/// Represents the EmploymentHistoryTableControl class.
/// </summary>
public class EmploymentHistoryTableControl: BaseEmploymentHistoryTableControl
{
		/// <summary>
		/// Calls the base constructor and does no setup of its own.
		/// </summary>
		public EmploymentHistoryTableControl(): base() {
		}
}

#endregion

} // end of root namespace
