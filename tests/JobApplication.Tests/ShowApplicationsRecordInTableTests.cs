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
            Assert.Matches("Anne Smith .* Builds things .* 1/10/2024 .* 3/1/2024 Bob Jones .* Files papers .* 2/1/2024 .* 4/1/2024", list.Text);
        }
    }
}
