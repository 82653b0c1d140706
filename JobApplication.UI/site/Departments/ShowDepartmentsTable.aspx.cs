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

        // The search box's type-ahead: the values that match what the user typed.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAutoCompletionList_DepartmentsSearch(string prefixText, int count)
        {
            return new DepartmentsTableControl().GetAutoCompletionList_DepartmentsSearch(prefixText, count);
        }
    }
}
