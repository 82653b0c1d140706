/*
 * Seeds two openings of one department and position and checks the report row for each: its dates,
 * description, application count and status.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class JobOpeningsWebReportTests
    {
        private readonly Site _site;

        public JobOpeningsWebReportTests(Site site) { _site = site; }

        [Fact]
        public void ReportsEachOpeningWithItsApplicationsAndStatus()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM Applications");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, @p0)", "Sales");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0)", "Clerk");
            // The second description is 9 + 120 = 129 characters, longer than the report shows.
            _site.Sql("INSERT INTO JobOpenings (ID0, JobPosition, OpenDate, ExpirationDate, Description, DepartmentID) VALUES (1, 1, '2020-01-01', '2020-02-01', @p0, 1), (2, 1, '2020-03-01', '2999-01-01', @p1, 1)",
                "Old one", "R&D work " + new string('x', 120));
            _site.Sql("INSERT INTO Applications (FirstName, JobOpeningID) VALUES ('Ann', 1), ('Bob', 1)");

            WebPage report = _site.Browser().Get("/JobOpenings/JobOpeningsWebReport.aspx");
            // A 2020 expiration date is in the past, so the status is Expired; two applications
            // point at opening 1.
            Assert.Contains("Sales Clerk 1/1/2020 2/1/2020 Old one 2 Expired", report.Text);
            // The report cuts the description to 100 characters, 9 + 91, and adds "...".
            Assert.Contains("Sales Clerk 3/1/2020 1/1/2999 R&D work " + new string('x', 91) + "... 0 Open", report.Text);
        }
    }
}
