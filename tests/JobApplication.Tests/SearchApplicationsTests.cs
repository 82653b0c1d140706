/*
 * Runs the Applications search page over the seeded data, paging through the matches and showing
 * the record named in the URL.
 */
using System.Linq;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SearchApplicationsTests
    {
        private readonly Site _site;

        public SearchApplicationsTests(Site site) { _site = site; }

        [Fact]
        public void BrowsesTheMatchesOneAtATime()
        {
            ApplicationsSeed.Seed(_site);

            WebPage empty = _site.Browser().Get("/Applications/SearchApplications.aspx");
            // Before any search, no record appears below the filter.
            Assert.DoesNotContain("Anne", empty.Text.Substring(empty.Text.IndexOf("Filter")));

            // "n" matches both Anne and Jones, so two records page one at a time.
            WebPage first = empty.Post(null, "ApplicationsSearchButton$_Button", "ApplicationsSearch", "n");
            Assert.Matches("First Name Anne Last Name Smith .* MIT .* Acme", first.Text);
            // More than one pager may post a _NextPage field, so the Applications one is picked by
            // name.
            WebPage second = first.Post(click: first.Fields("_NextPage").First(n => n.Contains("ApplicationsPagination")));
            Assert.Matches("First Name Bob Last Name Jones .* UT .* Initech", second.Text);
        }

        // With no search, the record named in the URL is shown.
        [Fact]
        public void ShowsTheRecordOfTheUrl()
        {
            ApplicationsSeed.Seed(_site);

            WebPage bob = _site.Browser().Get("/Applications/SearchApplications.aspx?Applications=2");
            Assert.Matches("First Name Bob Last Name Jones .* UT .* Initech", bob.Text);
        }
    }
}
