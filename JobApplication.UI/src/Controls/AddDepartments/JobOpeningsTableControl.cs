using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.AddDepartments
{
/// <summary>
/// Found by ID from DepartmentsRecordControl, which loads, binds and saves it together with the
/// new department.
/// </summary>
public class JobOpeningsTableControl : BaseJobOpeningsTableControl
{
        // The BaseJobOpeningsTableControl class implements the LoadData, DataBind and other
        // methods to load and display the data in a table control.
}

}
