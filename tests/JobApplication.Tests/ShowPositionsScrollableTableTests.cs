/*
 * Checks the scrollable positions table. It lists titles, deletes the row whose selection box is
 * ticked, and exports only what remains to CSV.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowPositionsScrollableTableTests
    {
        private readonly Site _site;

        public ShowPositionsScrollableTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsPositionsDeletesTheSelectedOneAndExportsTheRest()
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("INSERT INTO Positions (Title) VALUES (@p0), (@p1)", "Clerk", "Driver");

            WebPage list = _site.Browser().Get("/Positions/ShowPositionsScrollableTable.aspx");
            Assert.Contains("Title Clerk Driver Page", list.Text);

            // The single ticked selection box belongs to the first row, Clerk, so only Driver is
            // left.
            WebPage deleted = list.Post(click: "PositionsDeleteButton", values: new[] { "PositionsRecordRowSelection", "on" });
            Assert.Contains("Title Driver Page", deleted.Text);
            Assert.Equal("Title\r\nDriver\r\n", deleted.Post(click: "PositionsExportCSVButton").Html);
        }
    }
}
