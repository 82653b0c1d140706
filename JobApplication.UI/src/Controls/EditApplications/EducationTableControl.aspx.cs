using System.Web.UI;
using System.Web.UI.WebControls;
using JobApplication.UI;
namespace JobApplication.UI.Controls.EditApplications
{
#region "Section 1: Place your customizations here."

    
/// <summary>
/// Customization point for the education table. Loading, binding and display come from
/// BaseEducationTableControl, and members added here extend or override it.
/// </summary>
public class EducationTableControl : BaseEducationTableControl
{
        

      // The BaseEducationTableControl class implements the LoadData, DataBind and other
      // methods to load and display the data in a table control.

      // This is the ideal place to add your code customizations. For more details, see the
      // documentation titled "Custom Logic Tutorial".
}
                        
#endregion

  
#region "Section 2: Do not modify this section."

    
}
    
#endregion
