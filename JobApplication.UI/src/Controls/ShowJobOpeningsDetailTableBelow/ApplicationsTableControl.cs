#region "Imports"

using System.Xml.Serialization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using JobApplication.Business;
using JobApplication.Data;


#endregion

namespace JobApplication.UI.Controls.ShowJobOpeningsDetailTableBelow
{
#region "Section 1: Place your customizations here."


/// <summary>
/// An empty subclass of BaseApplicationsTableControl. The job-openings row finds the control by the
/// ID ApplicationsTableControl and casts it to this type, so the page must use this class.
/// </summary>
public class ApplicationsTableControl : BaseApplicationsTableControl
{
        
      // The BaseApplicationsTableControl implements the LoadData, DataBind and other
      // methods to load and display the data in a table control.

      // This is the ideal place to add your code customizations. For example, you can override the DataBind, 
      // SetSearchControlsProperties, GetUIData, SaveData and DeleteData methods.

        

}

  
#endregion
  
}
