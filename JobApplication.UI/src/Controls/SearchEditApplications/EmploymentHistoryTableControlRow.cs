using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;


namespace JobApplication.UI.Controls.SearchEditApplications
{
// Code for the EmploymentHistoryTableControlRow Table Control
public class EmploymentHistoryTableControlRow : BaseEmploymentHistoryTableControlRow
{
}

}
