/*
 * Pages through JobOpenings rows, each shown with its department name and position title, then
 * filters to a department and position pair that has no opening.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SelectJobOpeningsTests
    {
        private readonly Site _site;

        public SelectJobOpeningsTests(Site site) { _site = site; }

        [Fact]
        public void PagesThroughOpeningsWithTheirDepartmentAndPosition()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, @p0), (2, @p1)", "Sales", "Research");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0), (2, @p1)", "Clerk", "Engineer");
            _site.Sql("INSERT INTO JobOpenings (ID0, JobPosition, OpenDate, Description, DepartmentID) VALUES (1, 1, '2026-01-05', @p0, 1), (2, 2, '2026-02-01', @p1, 2)",
                "Sell things", "Build things");

            WebPage first = _site.Browser().Get("/JobOpenings/SelectJobOpenings.aspx");
            // The department and position IDs are shown as their names, and the ISO date as
            // month/day/year.
            Assert.Contains("Department Sales Position Clerk Open Date 1/5/2026 Expiration Date Description Sell things", first.Text);

            // One opening is shown per page, so next shows the Research opening.
            WebPage second = first.Post(click: "_NextPage");
            Assert.Contains("Department Research Position Engineer Open Date 2/1/2026 Expiration Date Description Build things", second.Text);

            // Research has no Clerk opening: no record shows, nor the Position shown before.
            WebPage none = second.Post(null, "JobOpeningsFilterButton$_Button", "DepartmentIDFilter", "2", "JobPositionFilter", "1");
            Assert.Contains("Filter of 0 Go", none.Text);
        }
    }
}
