/*
 * Finds the page's one departments table control by its id, then loads its data and binds it.
 */
using JobApplication.UI.Controls.PrintDepartmentsTable;

namespace JobApplication.UI
{
    // The printer-friendly list of departments.
    public class PrintDepartmentsTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            DepartmentsTableControl table = (DepartmentsTableControl)FindControlRecursively("DepartmentsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
