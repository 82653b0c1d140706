using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowDepartmentsTableTests
    {
        private readonly Site _site;

        public ShowDepartmentsTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsDepartmentsSortedByNameAndExportsThemToCsv()
        {
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1)", "Sales", "Research");

            WebPage list = _site.Browser().Get("/Departments/ShowDepartmentsTable.aspx");
            WebPage sorted = list.Post(target: "NameLabel1");
            Assert.Matches("Name Research Sales", sorted.Text);

            WebPage csv = sorted.Post(click: "DepartmentsExportCSVButton");
            Assert.Equal("attachment; filename=\"Departments.csv\"", csv.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Equal("Name\r\nResearch\r\nSales\r\n", csv.Html);
        }
    }
}
