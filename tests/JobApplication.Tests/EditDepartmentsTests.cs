/*
 * Saves a department with its JobOpenings rows through the edit page and checks the show page,
 * then checks the alerts for a missing or unknown key.
 */
using System.Linq;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class EditDepartmentsTests
    {
        // The textareas are posted by their full names.
        private const string Rows = "ctl00$PageContent$JobOpeningsTableControlRepeater$";
        private readonly Site _site;

        public EditDepartmentsTests(Site site) { _site = site; }

        [Fact]
        public void SavesTheNameAndTheJobOpeningsAndDeletesTheOnesMarked()
        {
            // Clearing sqlite_sequence restarts the AUTOINCREMENT counters, so Engineer and Clerk
            // become positions 1 and 2 and Research becomes department 1.
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM sqlite_sequence");
            _site.Sql("INSERT INTO Positions (Title) VALUES (@p0), (@p1)", "Engineer", "Clerk");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0)", "Research");
            _site.Sql("INSERT INTO JobOpenings (JobPosition, OpenDate, ExpirationDate, Description, DepartmentID) VALUES "
                + "(1, '2026-01-05', '2026-02-05', @p0, 1), (2, '2026-03-01', '2026-04-01', @p1, 1)", "Build", "File");

            // The links carry the key as XML.
            WebPage edit = _site.Browser().Get("/Departments/EditDepartments.aspx?Departments=%3cKeyValue%3e%3cColumn+Name%3d%22ID0%22%3e1%3c%2fColumn%3e%3c%2fKeyValue%3e");
            // The ctl01 row is the second opening, File, so only Build is left after the save.
            WebPage marked = edit.Post("JobOpeningsDeleteButton", null, "ctl01$JobOpeningsRecordRowSelection", "on");
            // JobPosition 2 is Clerk; the description needs the Rows prefix, while the shorter
            // names are enough for the other fields.
            marked.Post("SaveButton", null, "Name", "R&D", "ctl00$JobPosition", "2", Rows + "ctl00$Description", "Build more");

            // The show page takes the plain key 1 as well as the XML form.
            string show = _site.Browser().Get("/Departments/ShowDepartments.aspx?Departments=1").Text;
            Assert.Contains("Name: R&D", show);
            Assert.Contains("Items: 1", show);
            // Stored ISO dates come back as month/day/year without leading zeros.
            Assert.Contains("Clerk 1/5/2026 2/5/2026 Build more", show);
        }

        [Fact]
        public void AMissingOrUnknownKeyGivesTheCodesError()
        {
            // Single requires exactly one alert for each page.
            Assert.Equal("The URL parameter Departments is missing.", _site.Browser().Get("/Departments/EditDepartments.aspx").Alerts.Single());
            Assert.Equal("The record could not be retrieved.", _site.Browser().Get("/Departments/EditDepartments.aspx?Departments=999").Alerts.Single());
        }
    }
}
