/*
 * Checks the positions list page. On load it shows no rows until a search is posted. Searching,
 * sorting by title, deleting a ticked row and exporting all build on the Search helper.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowPositionsTableTests
    {
        private readonly Site _site;

        public ShowPositionsTableTests(Site site) { _site = site; }

        /// <summary>
        /// Reseeds three positions and loads the page with zero items. It then posts the search
        /// button with the given text and returns the result.
        /// </summary>
        private WebPage Search(string text)
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("INSERT INTO Positions (Title) VALUES (@p0), (@p1), (@p2)", "Driver", "Clerk", "Cook");
            WebPage list = _site.Browser().Get("/Positions/ShowPositionsTable.aspx");
            Assert.Contains("Items: 0", list.Text);
            return list.Post(target: "PositionsSearchButton$_Button", values: new[] { "PositionsSearch", text });
        }

        [Fact]
        public void ShowsTheFoundPositionsSortedAndDeletesTheSelectedOne()
        {
            // "r" matches Driver and Clerk but not Cook. The title sort puts Clerk first.
            WebPage sorted = Search("r").Post(target: "TitleLabel1");
            Assert.Contains("Filter Title Clerk Driver Page", sorted.Text);

            // Clerk, the first row after the sort, is the ticked one, so Driver remains.
            WebPage deleted = sorted.Post(click: "PositionsDeleteButton", values: new[] { "PositionsRecordRowSelection", "on" });
            Assert.Contains("Filter Title Driver Page", deleted.Text);
        }

        [Fact]
        public void DeletesAfterAnExportFromTheSamePage()
        {
            // The delete below posts from this search result page, not from the CSV response, so
            // the export must not disturb the page's row selection.
            WebPage found = Search("Clerk");
            Assert.Equal("Title\r\nClerk\r\n", found.Post(click: "PositionsExportCSVButton").Html);

            WebPage deleted = found.Post(click: "PositionsDeleteButton", values: new[] { "PositionsRecordRowSelection", "on" });
            // Clerk was the only row found, so removing it leaves zero items.
            Assert.Contains("Items: 0", deleted.Text);
        }
    }
}
