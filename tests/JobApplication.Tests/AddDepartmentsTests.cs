/*
 * Drives the Add Departments page. The first test adds two job-opening rows and fills their dates
 * through the expiration date's postback. It expects the save to be refused while the second row
 * opens after it expires, then corrects that row and checks the redirect and the saved rows on the
 * Show page. The second test opens the page as a pop-up for an opener's list and checks the script
 * the save returns. System.Linq is here for Single on the alerts.
 */
using System.Linq;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class AddDepartmentsTests
    {
        // The textareas are posted by their full names.
        private const string Rows = "ctl00$PageContent$JobOpeningsTableControlRepeater$";
        private readonly Site _site;

        public AddDepartmentsTests(Site site) { _site = site; }

        /// <summary>
        /// Clearing sqlite_sequence restarts the IDs, so the new department is 1, as the Show URL
        /// and the pop-up's expected option value assume. Positions become 1 Engineer and 2 Clerk,
        /// which the JobPosition values 1 and 2 select.
        /// </summary>
        private void Reset()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM sqlite_sequence");
            _site.Sql("INSERT INTO Positions (Title) VALUES (@p0), (@p1)", "Engineer", "Clerk");
        }

        [Fact]
        public void SavesTheDepartmentThenItsJobOpeningsAndRefusesAnOpeningThatOpensAfterItExpires()
        {
            Reset();
            WebPage rows = _site.Browser().Get("/Departments/AddDepartments.aspx")
                .Post("JobOpeningsAddButton").Post("JobOpeningsAddButton");
            // An expiration date posts back at once; the open date typed before it stays. The second
            // row opens after it expires.
            rows = rows.Post(null, "ctl00$ExpirationDate", "ctl00$OpenDate", "1/1/2027", "ctl00$ExpirationDate", "2/1/2027")
                .Post(null, "ctl01$ExpirationDate", "ctl01$OpenDate", "3/1/2027", "ctl01$ExpirationDate", "1/1/2027");

            WebPage refused = rows.Post("SaveButton", null, "Name", "Support",
                "ctl00$JobPosition", "1", Rows + "ctl00$Description", "Build",
                "ctl01$JobPosition", "2", Rows + "ctl01$Description", "File");
            // Single also requires that exactly one alert came back.
            Assert.Equal("Error: Open Date cannot be after expiration date\r\n", refused.Alerts.Single());

            // Both dates typed and Save pressed at once: the expiration date's change runs first.
            WebPage list = refused.Post("SaveButton", null, "ctl01$OpenDate", "12/1/2026", "ctl01$ExpirationDate", "1/2/2027");
            Assert.EndsWith("/Departments/ShowDepartmentsTable.aspx", list.Url.AbsolutePath);
            string show = _site.Browser().Get("/Departments/ShowDepartments.aspx?Departments=1").Text;
            Assert.Contains("Name: Support", show);
            // Both openings appear in entry order, and the second carries the corrected dates
            // 12/1/2026 and 1/2/2027, not the refused ones.
            Assert.Contains("Engineer 1/1/2027 2/1/2027 Build Clerk 12/1/2026 1/2/2027 File Page", show);
        }

        [Fact]
        public void AsAPopUpSaveOffersTheNewDepartmentInTheOpenersListAndCloses()
        {
            Reset();
            WebPage saved = _site.Browser().Get("/Departments/AddDepartments.aspx?Target=Dept_1&DFKA=Name")
                .Post("SaveButton", null, "Name", "R'n'D");
            Assert.Contains("getElementById('Dept_1')", saved.Html);
            Assert.Contains("l.options.add(new w.Option('R\\u0027n\\u0027D', '1')); l.value = '1';", saved.Html);
            Assert.Contains("window.close();", saved.Html);
        }
    }
}
