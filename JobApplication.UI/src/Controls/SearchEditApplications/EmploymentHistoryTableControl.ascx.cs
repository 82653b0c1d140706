using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JobApplication.Data;

namespace JobApplication.UI.Controls.SearchEditApplications
{
    /// <summary>
    /// The code-behind class for the EmploymentHistoryTable Web control.
    /// </summary>
    public class EmploymentHistoryTableControl : BaseEmploymentHistoryTableControl
    {
        /// <summary>
        /// Empty constructor; all table behaviour comes from BaseEmploymentHistoryTableControl, so
        /// changes belong in the base class or in overrides here.
        /// </summary>
        public EmploymentHistoryTableControl()
        {
        }
    } // end of EmploymentHistoryTableControl
}
