/*
 * Adds nothing to BaseJobOpeningsTableControl; the Departments record control finds this type by
 * ID and casts to it to load, bind and save job openings.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace JobApplication.UI.Controls.ShowDepartments
{
	public class JobOpeningsTableControl: BaseJobOpeningsTableControl
	{
	} // end of JobOpeningsTableControl
} // end of namespace JobApplication.UI.Controls.ShowDepartments
