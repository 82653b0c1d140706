/*
 * Checks that the nested-table applications page shows each applicant with the position applied
 * for and only that applicant's own education and work rows: Anne with MIT, Acme and Globex, then
 * Bob with UT and Initech.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowApplicationsTableInTableTests
    {
        private readonly Site _site;

        public ShowApplicationsTableInTableTests(Site site) { _site = site; }

        [Fact]
        public void ShowsEachApplicationWithItsOwnHistories()
        {
            ApplicationsSeed.Seed(_site);

            WebPage list = _site.Browser().Get("/Applications/ShowApplicationsTableInTable.aspx");
            Assert.Matches("Anne Smith .* For Position: Engineer .* MIT .* Acme .* Globex .* Bob Jones .* For Position: Clerk .* UT .* Initech", list.Text);
        }
    }
}
