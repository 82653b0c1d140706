/*
 * Checks the master-detail openings page. The applications table below the openings shows only the
 * applications of the selected opening. On load that is the first opening, and clicking the second
 * row's button switches the table to that opening.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowJobOpeningsDetailTableBelowTests
    {
        private readonly Site _site;

        public ShowJobOpeningsDetailTableBelowTests(Site site) { _site = site; }

        [Fact]
        public void ShowsTheApplicationsOfTheSelectedOpeningBelow()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM Applications");
            // The explicit ID0 values are what the JobOpeningID 1 and 2 of the applications point
            // at.
            _site.Sql("INSERT INTO JobOpenings (ID0, OpenDate, Description) VALUES (1, '2026-01-05', @p0), (2, '2026-02-01', @p1)", "First opening", "Second opening");
            _site.Sql("INSERT INTO Applications (FirstName, LastName, JobOpeningID) VALUES ('Ann', 'Lee', 1), ('Bob', 'Ray', 2)");

            WebPage page = _site.Browser().Get("/JobOpenings/ShowJobOpeningsDetailTableBelow.aspx");
            Assert.Contains("Available To Start Ann Lee", page.Text);

            // ctl01 is the repeater's second item, the Second opening row.
            WebPage second = page.Post(click: "ctl00$PageContent$JobOpeningsTableControlRepeater$ctl01$JobOpeningsRowUpdatePanelsButton");
            Assert.Contains("Available To Start Bob Ray", second.Text);
            // Ann no longer appears anywhere, so the table below was replaced rather than added
            // to.
            Assert.DoesNotContain("Ann", second.Text);
        }
    }
}
