using JobApplication.UI.Controls.EditDepartmentsTable;

namespace JobApplication.UI
{
    // The departments in an editable grid: add, change and delete them, then Save.
    public class EditDepartmentsTable : BaseApplicationPage
    {
        protected override void LoadData()
        {
            DepartmentsTableControl table = (DepartmentsTableControl)FindControlRecursively("DepartmentsTableControl");
            table.LoadData();
            table.DataBind();
        }
    }
}
