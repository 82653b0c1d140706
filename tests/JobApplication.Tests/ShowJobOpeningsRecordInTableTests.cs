/*
 * Checks that the job openings table shows each opening's department name and position title in
 * place of the stored IDs, with the open date and the description.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowJobOpeningsRecordInTableTests
    {
        private readonly Site _site;

        public ShowJobOpeningsRecordInTableTests(Site site) { _site = site; }

        [Fact]
        public void ShowsEachOpeningWithItsDepartmentAndPosition()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, @p0), (2, @p1)", "Sales", "Research");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0), (2, @p1)", "Clerk", "Engineer");
            // JobPosition and DepartmentID hold the explicit IDs above. Opening 1 must therefore
            // read Sales and Clerk, and opening 2 Research and Engineer.
            _site.Sql("INSERT INTO JobOpenings (JobPosition, OpenDate, Description, DepartmentID) VALUES (1, '2026-01-05', @p0, 1), (2, '2026-02-01', @p1, 2)",
                "Sell things", "Build things");

            WebPage list = _site.Browser().Get("/JobOpenings/ShowJobOpeningsRecordInTable.aspx");
            Assert.Contains("Sales Clerk 1/5/2026 Sell things Research Engineer 2/1/2026 Build things", list.Text);
        }
    }
}
