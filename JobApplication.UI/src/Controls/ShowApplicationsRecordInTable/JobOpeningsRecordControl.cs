#region "Using statements"    

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using JobApplication.Business;
using BaseClasses.Data;
using BaseClasses.Utils;

#endregion

namespace JobApplication.UI.Controls.ShowApplicationsRecordInTable
{
public partial class JobOpeningsRecordControl : BaseJobOpeningsRecordControl
{

}
  

    
}
