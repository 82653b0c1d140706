/*
 * Checks that the Positions e-mail page renders only the table of titles.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class EmailPositionsTableTests
    {
        private readonly Site _site;

        public EmailPositionsTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsThePositions()
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("INSERT INTO Positions (Title) VALUES (@p0), (@p1)", "Clerk", "Driver & Cook");

            WebPage page = _site.Browser().Get("/Positions/EmailPositionsTable.aspx");
            // Exact equality means the page text holds nothing else, and the ampersand shows as
            // typed.
            Assert.Equal(" Positions Positions Title Clerk Driver & Cook ", page.Text);
        }
    }
}
