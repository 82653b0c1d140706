/*
 * Checks the openings page that nests a table of applications inside each opening's row. Each
 * inner table must hold only the applications whose JobOpeningID matches that opening, in order.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowJobOpeningsTableInTableTests
    {
        private readonly Site _site;

        public ShowJobOpeningsTableInTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsEachOpeningWithItsOwnApplications()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM Applications");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, @p0)", "Sales");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0)", "Clerk");
            _site.Sql("INSERT INTO JobOpenings (ID0, JobPosition, OpenDate, Description, DepartmentID) VALUES (1, 1, '2026-01-05', @p0, 1), (2, 1, '2026-02-01', @p1, 1)",
                "First opening", "Second opening");
            // Opening 1 gets one applicant and opening 2 gets two. This exposes any inner table
            // that mixes up or drops rows.
            _site.Sql("INSERT INTO Applications (FirstName, LastName, JobOpeningID) VALUES ('Ann', 'Lee', 1), ('Bob', 'Ray', 2), ('Cid', 'Moe', 2)");

            WebPage list = _site.Browser().Get("/JobOpenings/ShowJobOpeningsTableInTable.aspx");
            Assert.Matches("First opening First Name .* Available To Start Ann Lee Sales Clerk 2/1/2026 Second opening First Name .* Available To Start Bob Ray Cid Moe Page", list.Text);
        }
    }
}
