using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BaseClasses.Data;

namespace JobApplication.UI.Controls.ShowDepartmentsTable
{
	/// <summary>
	/// The page-specific subclass adds nothing, so all loading, paging, deletion and export
	/// behaviour comes from BaseDepartmentsTableControl. Overrides placed here change that
	/// behaviour for this table.
	/// </summary>
	public class DepartmentsTableControl : BaseDepartmentsTableControl
	{
        // The BaseDepartmentsTableControl class has all the functionality for a table control.
        // It has the methods to load and and set the data sources for the table as well as 
        // methods that save the data entered in the table back into the data source.
        // 
        // There is no layout specific markup in this class.  Those are stored in the 
        // aspx file.

    }

}
