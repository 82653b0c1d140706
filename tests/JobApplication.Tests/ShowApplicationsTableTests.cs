/*
 * Exercises the applications list page through one browser session: listing with start dates and
 * positions, image fields served through the shared export page, sorting by the start-date column,
 * searching, and where the row View and Edit buttons lead. The second test also shows that the
 * sort survives leaving the page and fetching it again with the same browser.
 */
using System.Linq;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowApplicationsTableTests
    {
        private readonly Site _site;

        public ShowApplicationsTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsApplicationsWithTheirOpeningsSortsAndSearchesThem()
        {
            ApplicationsSeed.Seed(_site);

            WebPage list = _site.Browser().Get("/Applications/ShowApplicationsTable.aspx");
            Assert.Matches("Anne Smith .* 5/1/2024 Engineer Bob Jones .* 6/15/2024 Clerk", list.Text);
            Assert.Contains("src=\"../Shared/ExportFieldValue.aspx?Table=", list.Html);

            // Two posts on the start-date header put Bob (6/15/2024) before Anne (5/1/2024), so
            // the second click leaves the latest date first.
            WebPage sorted = list.Post(target: "AvaliableToStartLabel").Post(target: "AvaliableToStartLabel");
            Assert.Matches("Bob Jones .* Anne Smith", sorted.Text);

            // The lowercase "jones" still finds Bob Jones.
            WebPage found = list.Post(null, "ApplicationsSearchButton$_Button", "ApplicationsSearch", "jones");
            Assert.Contains("Bob Jones", found.Text);
            Assert.DoesNotContain("Anne Smith", found.Text);
        }

        // The sort is saved to the session when the user leaves the list and read back when he
        // returns; the row buttons go where the code sends them.
        [Fact]
        public void KeepsTheSortWhenTheUserComesBackAndSendsRowButtonsToTheirPages()
        {
            ApplicationsSeed.Seed(_site);
            Browser browser = _site.Browser();

            WebPage sorted = browser.Get("/Applications/ShowApplicationsTable.aspx").Post(target: "AvaliableToStartLabel").Post(target: "AvaliableToStartLabel");
            // After the sort Bob is the first row, so the key in the View link names ID0 2.
            WebPage view = sorted.Post(click: sorted.Fields("ApplicationsRowViewButton").First());
            Assert.Equal("/Applications/ShowApplications.aspx?Applications=%3cKeyValue%3e%3cColumn+Name%3d%22ID0%22%3e2%3c%2fColumn%3e%3c%2fKeyValue%3e", view.Url.PathAndQuery);

            // A plain GET without any postback still shows Bob first, because the same browser
            // reads back the sort saved in the session.
            WebPage back = browser.Get("/Applications/ShowApplicationsTable.aspx");
            Assert.Matches("Bob Jones .* Anne Smith", back.Text);

            // Anne is now the last row, so the Edit link carries ID0 1.
            WebPage edit = back.Post(click: back.Fields("ApplicationsRowEditButton").Last());
            Assert.Equal("/Applications/EditApplications.aspx?Applications=%3cKeyValue%3e%3cColumn+Name%3d%22ID0%22%3e1%3c%2fColumn%3e%3c%2fKeyValue%3e", edit.Url.PathAndQuery);
        }
    }
}
