using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.EditDepartments { 
/// <summary>
/// Found by ID from DepartmentsRecordControl, which loads, binds and saves it together with the
/// department record.
/// </summary>
public class JobOpeningsTableControl : BaseJobOpeningsTableControl
{
        // The BaseJobOpeningsTableControl class implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.

        // This class is the ideal place to add your code customizations. For example, you can override the LoadData, 
        // DataBind and other methods.
	} // End of JobOpeningsTableControl class 
    
} // End of namespace
