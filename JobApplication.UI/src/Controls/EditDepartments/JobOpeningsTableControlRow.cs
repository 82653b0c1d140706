/*
 * Concrete job-opening row that adds nothing to BaseJobOpeningsTableControlRow and is the place
 * for its overrides; the base delete handler casts the row to this type when it queues it with the
 * parent table.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Xml.XPath;
using System.Xml.Xsl;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using JobApplication.Business;
using JobApplication.Data;
using JobApplication.UI;
using JobApplication.UI.Controls;
using JobApplication.UI.Controls.EditDepartments;

namespace JobApplication.UI.Controls.EditDepartments
{
public class JobOpeningsTableControlRow : BaseJobOpeningsTableControlRow
{
        public JobOpeningsTableControlRow()
        {
        }
}
  

}
