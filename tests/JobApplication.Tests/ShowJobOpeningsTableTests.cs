/*
 * Checks the job openings table page against the running site. It seeds two departments, one
 * position and three openings, then reads the listing. It then posts the department filter back
 * and follows a department link, checking the text or the address of each page it gets.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowJobOpeningsTableTests
    {
        private readonly Site _site;

        public ShowJobOpeningsTableTests(Site site) { _site = site; }

        [Fact]
        public void FiltersOpeningsByDepartmentAndLinksToTheDepartment()
        {
            // Clears the three tables before seeding, because the Site fixture and its database
            // are shared by every test class in the collection.
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, @p0), (2, @p1)", "Sales", "Research");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0)", "Engineer");
            _site.Sql("INSERT INTO JobOpenings (JobPosition, OpenDate, Description, DepartmentID) VALUES (1, '2026-01-05', @p0, 1), (1, '2026-02-01', @p1, 2)",
                "Sell things", "Build things");
            // The description holds markup characters, quotes and 100 extra characters, and only
            // its decoded start is checked, so the assertion holds whether or not the page
            // shortens long text.
            _site.Sql("INSERT INTO JobOpenings (JobPosition, OpenDate, Description, DepartmentID) VALUES (1, '2026-03-01', @p0, 1)",
                "R&D on \"<core>\" tools, " + new string('x', 100));

            WebPage list = _site.Browser().Get("/JobOpenings/ShowJobOpeningsTable.aspx");
            // Text turns tags into single spaces, so the two filter lists read as one run;
            // Research comes before Sales here although Sales has the lower ID0.
            Assert.Contains("Department All Research Sales Position All Engineer", list.Text);
            Assert.Contains("Sales Engineer 1/5/2026 Sell things", list.Text);
            Assert.Contains("Research Engineer 2/1/2026 Build things", list.Text);
            Assert.Contains("R&D on \"<core>\" tools, xxx", list.Text);

            // Posts with the department list as the event target and the value 2, the Research
            // department's ID0, as a change of that list would.
            WebPage research = list.Post(target: "DepartmentIDFilter", values: new[] { "DepartmentIDFilter", "2" });
            Assert.Contains("Build things", research.Text);
            Assert.DoesNotContain("Sell things", research.Text);

            // With DepartmentID as target, Post looks for a __doPostBack call whose control name
            // ends in "$DepartmentID" and posts that name.
            WebPage department = research.Post(target: "DepartmentID");
            Assert.Equal("/Departments/ShowDepartments.aspx?Departments=%3cKeyValue%3e%3cColumn+Name%3d%22ID0%22%3e2%3c%2fColumn%3e%3c%2fKeyValue%3e",
                department.Url.PathAndQuery);
        }
    }
}
