/*
 * Pages through the seeded applications one per page on the select page.
 */
using System.Linq;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SelectApplicationsTests
    {
        private readonly Site _site;

        public SelectApplicationsTests(Site site) { _site = site; }

        [Fact]
        public void PagesThroughAllApplicationsWithTheirHistories()
        {
            ApplicationsSeed.Seed(_site);

            WebPage first = _site.Browser().Get("/Applications/SelectApplications.aspx");
            Assert.Matches("First Name Anne Last Name Smith .* MIT .* Acme", first.Text);
            // Initech belongs to Bob, so its absence shows that the page holds one application
            // with its own histories.
            Assert.DoesNotContain("Initech", first.Text);

            WebPage second = first.Post(click: first.Fields("_NextPage").First(n => n.Contains("ApplicationsPagination")));
            Assert.Matches("First Name Bob Last Name Jones .* UT .* Initech", second.Text);
            // Acme, Anne's employer, is gone after paging.
            Assert.DoesNotContain("Acme", second.Text);
        }
    }
}
