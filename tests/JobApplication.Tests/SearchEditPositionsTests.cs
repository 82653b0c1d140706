/*
 * Edits a found position with its JobOpenings rows and checks the saved page. It also checks that
 * a position with no openings, paged to after one with openings, still gets the FCK editor submit
 * script.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SearchEditPositionsTests
    {
        /// <summary>
        /// Row ends in "ctl0", so Row + "2" names the third repeater row.
        /// </summary>
        private const string Row = "ctl00$PageContent$JobOpeningsTableControlRepeater$ctl0";
        private readonly Site _site;

        public SearchEditPositionsTests(Site site) { _site = site; }

        /// <summary>
        /// Resets the three tables to one department, two positions and two Clerk openings, then
        /// posts the search text from a fresh page.
        /// </summary>
        private WebPage Search(string text)
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("DELETE FROM JobOpenings");
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (ID0, Name) VALUES (1, 'Sales')");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, 'Clerk'), (2, 'Driver')");
            _site.Sql("INSERT INTO JobOpenings (JobPosition, DepartmentID, Description) VALUES (1, 1, 'Front desk'), (1, 1, 'Archive')");
            WebPage page = _site.Browser().Get("/Positions/SearchEditPositions.aspx");
            return page.Post(target: "PositionsSearchButton$_Button", values: new[] { "PositionsSearch", text });
        }

        [Fact]
        public void SavesTheFoundPositionWithItsAddedAndDeletedJobOpenings()
        {
            // "Cl" matches only Clerk; the Title is posted with the add, so the rename is kept
            // until the save.
            WebPage added = Search("Cl").Post(click: "JobOpeningsAddButton", values: new[] { "Title", "Senior Clerk" });
            // After the add the rows are the new one, Front desk and Archive, so ctl02 is Archive;
            // the new row's fields go with this post.
            WebPage marked = added.Post(click: Row + "2$JobOpeningsRowDeleteButton",
                values: new[] { Row + "0$DepartmentID", "1", Row + "0$OpenDate", "7/1/2024", Row + "0$Description", "Night desk" });
            Assert.Contains("Archive", added.Text);
            Assert.DoesNotContain("Archive", marked.Text);

            WebPage saved = marked.Post(click: "PositionsSaveButton");
            Assert.Empty(saved.Alerts);
            // The position list is sorted by title and shows the renamed Senior Clerk.
            Assert.Contains("Please Select Driver Senior Clerk Filter", saved.Text);
            // The two openings left are Front desk and Night desk.
            Assert.Contains("Items: 2", saved.Text);
            // The descriptions come back as they were typed, without an indent of the page's markup.
            Assert.Matches("<textarea[^>]*>\r?\nFront desk</textarea>", saved.Html);
            Assert.Matches("<textarea[^>]*>\r?\nNight desk</textarea>", saved.Html);
        }

        [Fact]
        public void APositionWithoutJobOpeningsAfterOneWithThemStillDefinesTheSubmitScript()
        {
            // "r" matches Clerk then Driver, so the next page shows Driver, which has no openings.
            WebPage next = Search("r").Post(click: "ctl00$PageContent$PositionsPagination$_NextPage");
            Assert.Contains("FCKUpdateLinkedField('", next.Html);
            Assert.Contains("function FCKUpdateLinkedField", next.Html);
        }
    }
}
