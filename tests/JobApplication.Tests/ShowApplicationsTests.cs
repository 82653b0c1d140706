/*
 * Checks the single-application page found by its key in the query string: the applicant's fields,
 * the job opening, and the education and work rows. It also checks the alert shown when the key
 * parameter is left off.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowApplicationsTests
    {
        private readonly Site _site;

        public ShowApplicationsTests(Site site) { _site = site; }

        [Fact]
        public void ShowsAnApplicationWithItsEducationAndWorkExperience()
        {
            ApplicationsSeed.Seed(_site);

            WebPage anne = _site.Browser().Get("/Applications/ShowApplications.aspx?Applications=1");
            Assert.Matches("First Name Anne Last Name Smith .* Job Opening Engineer", anne.Text);
            // The Total row adds Anne's two employer figures, 4.0 + 2.0 = 6.0. Bob's single 2.5
            // gives a total of 2.5.
            Assert.Matches("MIT .* Acme .* 4.0 Globex .* 2.0 Total 6.0", anne.Text);
            Assert.DoesNotContain("Initech", anne.Text);

            WebPage bob = _site.Browser().Get("/Applications/ShowApplications.aspx?Applications=2");
            Assert.Matches("First Name Bob .* UT .* Initech .* 2.5 Total 2.5", bob.Text);
        }

        [Fact]
        public void SaysSoWhenTheKeyIsMissing()
        {
            WebPage page = _site.Browser().Get("/Applications/ShowApplications.aspx");
            Assert.Equal(new[] { "The URL parameter Applications is missing." }, page.Alerts);
        }
    }
}
