/*
 * Concrete departments table control that adds no members to BaseDepartmentsTableControl, so all
 * its behaviour comes from that base class; overrides of its virtual members belong in this class.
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
using JobApplication.UI.Controls.EditDepartmentsTable;

namespace JobApplication.UI.Controls.EditDepartmentsTable
{
public class DepartmentsTableControl : BaseDepartmentsTableControl
{
        public DepartmentsTableControl()
        {
        }
}
    

}
