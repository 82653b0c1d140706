using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;
using BaseClasses.Utils;
using Microsoft.VisualBasic;
using BaseClasses;
using JobApplication.Business;
using JobApplication.Data;
using JobApplication;
namespace JobApplication.UI.Controls.AddApplications
{
/// <summary>
/// Represents the EducationTableControl user control.
/// </summary>
public class EducationTableControl: BaseEducationTableControl
{
}
}
