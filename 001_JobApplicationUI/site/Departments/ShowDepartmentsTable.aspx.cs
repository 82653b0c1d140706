using JobApplication.UI.Controls.ShowDepartmentsTable;

namespace JobApplication.UI
{
    // The list of departments: search, filter, sort, page, delete and export them.
    public class ShowDepartmentsTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            DepartmentsTableControl table = (DepartmentsTableControl)FindControlRecursively("DepartmentsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
