/*
 * Concrete job openings table control for the ShowJobOpeningsRecordInTable page; it declares no
 * members, so all of its behaviour comes from BaseJobOpeningsTableControl.
 */
#region "Using"

using System.Data.Common;
using System.Xml.Serialization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;

#endregion

namespace JobApplication.UI.Controls.ShowJobOpeningsRecordInTable
{
public class JobOpeningsTableControl : BaseJobOpeningsTableControl
{
}

}
