/*
 * Declares a control class that adds nothing of its own and takes all its behavior from
 * BaseJobOpeningsTableControl.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JobApplication.Business;
namespace JobApplication.UI.Controls.SelectEditPositions
{
    public class JobOpeningsTableControl : BaseJobOpeningsTableControl
    {
        /// <summary>
        /// The empty body means construction runs only the base class's parameterless constructor.
        /// </summary>
        public JobOpeningsTableControl() { }
    }
}
