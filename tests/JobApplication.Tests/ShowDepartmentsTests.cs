/*
 * Checks the department detail page. It shows one department's job openings with position titles
 * and dates, exports them to CSV, and deletes the row whose selection box is ticked.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowDepartmentsTests
    {
        private readonly Site _site;

        public ShowDepartmentsTests(Site site) { _site = site; }

        [Fact]
        public void ShowsTheDepartmentsJobOpeningsExportsAndDeletesThem()
        {
            // Clearing sqlite_sequence restarts the AUTOINCREMENT counters. The positions and
            // departments then get IDs 1 and 2, which the JobOpenings rows and the ?Departments=1
            // key depend on.
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM sqlite_sequence");
            _site.Sql("INSERT INTO Positions (Title) VALUES (@p0), (@p1)", "Engineer", "Clerk");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1)", "Research", "Sales");
            _site.Sql("INSERT INTO JobOpenings (JobPosition, OpenDate, ExpirationDate, Description, DepartmentID) VALUES "
                + "(1, '2026-01-05', '2026-02-05', 'Build', 1), (2, '2026-03-01', '2026-04-01', 'File', 1), (2, '2026-05-01', '2026-06-01', 'Sell', 2)");

            WebPage show = _site.Browser().Get("/Departments/ShowDepartments.aspx?Departments=1");
            Assert.Contains("Name: Research", show.Text);
            // Dates stored as yyyy-MM-dd show as M/d/yyyy. The Sell opening belongs to department
            // 2 and is absent.
            Assert.Contains("Description Engineer 1/5/2026 2/5/2026 Build Clerk 3/1/2026 4/1/2026 File Page", show.Text);

            WebPage csv = show.Post("JobOpeningsExportCSVButton");
            Assert.Equal("Job Position,Open Date,Expiration Date,Description\r\nEngineer,1/5/2026,2/5/2026,Build\r\nClerk,3/1/2026,4/1/2026,File\r\n", csv.Html);

            // A fresh page is loaded first. Ticking the first row's selection box deletes the
            // Engineer opening and leaves only Clerk.
            WebPage deleted = _site.Browser().Get("/Departments/ShowDepartments.aspx?Departments=1")
                .Post("JobOpeningsDeleteButton", null, "ctl00$JobOpeningsRecordRowSelection", "on");
            Assert.Contains("Description Clerk 3/1/2026 4/1/2026 File Page", deleted.Text);
        }
    }
}
