#region "Using statements"    

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.UI.Controls;

using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

#endregion

namespace JobApplication.UI.Controls.SearchApplications
{
   #region Section 1: Place your customizations here.    
    
/// <summary>
/// Kept empty so the inherited table behaviour applies unchanged. Any override added here replaces
/// that behaviour for every instance of this control.
/// </summary>
public class EducationTableControl : BaseEducationTableControl
{
        
      // The BaseEducationTableControl implements the LoadData, DataBind and other
      // methods to load and display the data in a table control.

      // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
      // DataBind, SaveData and other methods to customize the behavior of the control.

}

   #endregion
  
}
