#region "Using statements"    

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

using JobApplication.Business;
using BaseClasses.Data;
using BaseClasses.Utils;

using BaseClasses;
#endregion

namespace JobApplication.UI.Controls.ShowApplicationsRecordInTable
{
#region "Section 1: Place your customizations here."




public partial class ApplicationsTableControl : BaseApplicationsTableControl
{

} // End of class



    

    
#endregion  

    
} // End of namespace
