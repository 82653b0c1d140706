/*
 * Adds, renames and deletes Departments rows on the grid page in one save, then checks the result
 * on the print page.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class EditDepartmentsTableTests
    {
        private readonly Site _site;

        public EditDepartmentsTableTests(Site site) { _site = site; }

        [Fact]
        public void AddsRenamesAndDeletesDepartmentsOnSave()
        {
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1)", "Sales", "Research");

            WebPage grid = _site.Browser().Get("/Departments/EditDepartmentsTable.aspx").Post("DepartmentsAddButton");
            // Rows: the new one, Sales, Research.
            WebPage marked = grid.Post("DepartmentsDeleteButton", null, "ctl02$DepartmentsRecordRowSelection", "on");
            // Only ctl02, Research, is ticked; the new row ctl00 becomes Support and ctl01 renames
            // Sales.
            marked.Post("DepartmentsSaveButton", null, "ctl00$Name", "Support", "ctl01$Name", "Sales Dept");

            // The print page follows ID order, so the renamed Sales, ID 1, comes before the new
            // Support row.
            Assert.Contains("Name Sales Dept Support", _site.Browser().Get("/Departments/PrintDepartmentsTable.aspx").Text);
        }
    }
}
