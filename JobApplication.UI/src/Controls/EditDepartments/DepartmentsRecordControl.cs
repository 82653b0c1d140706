using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.EditDepartments { 
/// <summary>
/// Page-specific subclass. Overrides of the virtual members take effect because the base wires its
/// handlers through virtual methods.
/// </summary>
public class DepartmentsRecordControl : BaseDepartmentsRecordControl
{
        // The BaseDepartmentsRecordControl implements the LoadData, DataBind and other
        // methods to load and display the data in a record control.

        // This is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // DataBind and other methods.

} // End of DepartmentsRecordControl class 
    
} // End of namespace
