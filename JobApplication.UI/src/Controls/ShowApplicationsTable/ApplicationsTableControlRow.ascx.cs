/*
 * Derives a row class from BaseApplicationsTableControlRow without adding any members, so all of
 * its behavior is inherited.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using JobApplication.Data;
using JobApplication.UI;

namespace JobApplication.UI.Controls.ShowApplicationsTable
{
    public class ApplicationsTableControlRow : BaseApplicationsTableControlRow
    {
        /// <summary>
        /// The empty body only runs the base parameterless constructor implicitly.
        /// </summary>
        public ApplicationsTableControlRow()
        {
        }
    }
}
