/*
 * Drives the applications list that opens a detail row under an applicant, using a fresh browser
 * against the shared site after reseeding. On load the first applicant's detail row is already
 * open and the second's is closed. The second test checks that the search box's type-ahead lists a
 * first name only once when two applicants share it.
 */
using System.Linq;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowApplicationsTableInSeparateRowTests
    {
        private readonly Site _site;

        public ShowApplicationsTableInSeparateRowTests(Site site) { _site = site; }

        [Fact]
        public void OpensTheFirstRowAndExpandsAnotherOnClick()
        {
            ApplicationsSeed.Seed(_site);

            WebPage list = _site.Browser().Get("/Applications/ShowApplicationsTableInSeparateRow.aspx");
            Assert.Matches("Anne Smith .* MIT .* Acme .* Globex .* Bob Jones", list.Text);
            Assert.DoesNotContain("Initech", list.Text);

            // The seed lists Anne before Bob, so Last() picks Bob's expand button. Anne's MIT row
            // stays visible after the click.
            WebPage expanded = list.Post(click: list.Fields("ApplicationsRowExpandCollapseRowButton").Last());
            Assert.Matches("Anne Smith .* MIT .* Bob Jones .* UT .* Initech", expanded.Text);
        }

        [Fact]
        public void TypeAheadSuggestsANameSharedByTwoApplicantsOnce()
        {
            ApplicationsSeed.Seed(_site);
            // Renaming every applicant to Anne makes two rows match "ann". The single-item answer
            // shows that duplicates are merged.
            _site.Sql("UPDATE Applications SET FirstName = 'Anne'");

            Assert.Equal("{\"d\":[\"\\\"Anne\\\"\"]}", _site.TypeAhead("/Applications/ShowApplicationsTableInSeparateRow.aspx/GetAutoCompletionList_ApplicationsSearch", "ann"));
        }
    }
}
