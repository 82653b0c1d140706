/*
 * Checks that the Departments print page lists the stored names.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class PrintDepartmentsTableTests
    {
        private readonly Site _site;

        public PrintDepartmentsTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsTheDepartments()
        {
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1)", "Sales", "R&D");

            // Sales comes before R&D, so the page keeps insertion order, not alphabetical order,
            // and shows the ampersand as text.
            Assert.Contains("Departments Name Sales R&D", _site.Browser().Get("/Departments/PrintDepartmentsTable.aspx").Text);
        }
    }
}
