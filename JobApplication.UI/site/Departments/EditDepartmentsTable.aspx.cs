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

        // The search box's type-ahead: the values that match what the user typed.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAutoCompletionList_DepartmentsSearch(string prefixText, int count)
        {
            return new DepartmentsTableControl().GetAutoCompletionList_DepartmentsSearch(prefixText, count);
        }
    }
}
