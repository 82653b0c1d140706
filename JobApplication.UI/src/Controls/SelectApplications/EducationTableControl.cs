using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using JobApplication.Data;
using JobApplication.Business;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace JobApplication.UI.Controls.SelectApplications
{
  #region Section 1: Place your customizations here.

  
/// <summary>
/// Left empty so every loading and display step comes from BaseEducationTableControl; anything
/// added here affects only this subclass, not the base.
/// </summary>
public class EducationTableControl : BaseEducationTableControl
{
      // The BaseEducationTableControl implements the LoadData, DataBind and other
      // methods to load and display the data in a table control.

      // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
      // CreateWhereClause, DataBind, SaveData, GetUIData, and Validate methods.
      
}

  #endregion

  	
}
