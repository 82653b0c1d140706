/*
 * Runs the Positions select-edit page: editing the position from the URL with its openings, and
 * the reset button after paging.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SelectEditPositionsTests
    {
        private readonly Site _site;

        public SelectEditPositionsTests(Site site) { _site = site; }

        [Fact]
        public void EditsThePositionOfTheUrlAndDeletesItsSelectedJobOpeningOnSave()
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("DELETE FROM JobOpenings");
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, 'Sales')");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, 'Clerk'), (2, 'Driver')");
            // Position 2, Driver, has two openings, so one remains after the delete.
            _site.Sql("INSERT INTO JobOpenings (JobPosition, DepartmentID, Description) VALUES (1, 1, 'Front desk'), (2, 1, 'Van route'), (2, 1, 'Night bus')");

            WebPage page = _site.Browser().Get("/Positions/SelectEditPositions.aspx?Positions=2");
            // Only the openings of the URL's position are listed.
            Assert.Contains("Van route", page.Text);
            Assert.DoesNotContain("Front desk", page.Text);

            // The rename and the delete tick go in one post; both are written by the later save.
            WebPage marked = page.Post(click: "JobOpeningsDeleteButton", values: new[] { "JobOpeningsRecordRowSelection", "on", "Title", "Bus Driver" });
            WebPage saved = marked.Post(click: "PositionsSaveButton");
            // The position list is sorted by title, so the renamed Bus Driver comes before Clerk.
            Assert.Contains("All Bus Driver Clerk Filter", saved.Text);
            Assert.Contains("Night bus", saved.Text);
            // The ticked row was Van route, the first of position 2's openings; Night bus is kept.
            Assert.DoesNotContain("Van route", saved.Text);
        }

        [Fact]
        public void ResetAfterPagingShowsTheFirstPositionAgain()
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("DELETE FROM JobOpenings");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, 'Clerk'), (2, 'Driver')");
            _site.Sql("INSERT INTO JobOpenings (JobPosition, Description) VALUES (1, 'Front desk'), (2, 'Van route')");

            // The pager's next button shows the second position, Driver.
            WebPage second = _site.Browser().Get("/Positions/SelectEditPositions.aspx").Post(click: "ctl00$PageContent$PositionsPagination$_NextPage");
            Assert.Contains("Van route", second.Text);
            // Reset goes back to the first position, Clerk, and its opening.
            WebPage reset = second.Post(click: "PositionsResetButton");
            Assert.Contains("Front desk", reset.Text);
            Assert.DoesNotContain("Van route", reset.Text);
        }
    }
}
