/*
 * Checks that the Applications record-in-table page lists each seeded application with its job
 * opening's description and dates, and renders an e-mail address as a link.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowApplicationsRecordInTableTests
    {
        private readonly Site _site;

        public ShowApplicationsRecordInTableTests(Site site) { _site = site; }

        [Fact]
        public void ShowsEachApplicationWithItsJobOpening()
        {
            ApplicationsSeed.Seed(_site);

            WebPage list = _site.Browser().Get("/Applications/ShowApplicationsRecordInTable.aspx");
            // Anne's row comes before Bob's, each followed by its own opening's description and
            // dates.
            Assert.Matches("Anne Smith .* Builds things .* 1/10/2024 .* 3/1/2024 Bob Jones .* Files papers .* 2/1/2024 .* 4/1/2024", list.Text);
        }

        [Fact]
        public void ShowsALongEmailAddressAsAMailLink()
        {
            ApplicationsSeed.Seed(_site);
            // The address is made long to show that the link keeps the whole address, both as its
            // target and as its text.
            _site.Sql("UPDATE Applications SET EmailAddress = 'anne.marie.smith-johnson@example-company.com' WHERE ID0 = 1");

            WebPage list = _site.Browser().Get("/Applications/ShowApplicationsRecordInTable.aspx");
            Assert.Contains("<a href='mailto:anne.marie.smith-johnson@example-company.com'>anne.marie.smith-johnson@example-company.com</a>", list.Html);
        }
    }
}
