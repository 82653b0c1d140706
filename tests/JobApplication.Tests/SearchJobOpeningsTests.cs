/*
 * Checks that the JobOpenings search page shows nothing until filtered, then shows the opening
 * with its applications, or the one named in the URL.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SearchJobOpeningsTests
    {
        private readonly Site _site;

        public SearchJobOpeningsTests(Site site) { _site = site; }

        [Fact]
        public void FindsAnOpeningByPositionAndListsItsApplications()
        {
            _site.Sql("DELETE FROM JobOpenings; DELETE FROM Departments; DELETE FROM Positions; DELETE FROM Applications");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0), (2, @p1)", "Clerk", "Engineer");
            _site.Sql("INSERT INTO JobOpenings (ID0, JobPosition, OpenDate, Description) VALUES (1, 1, '2026-01-05', @p0), (2, 2, '2026-02-01', @p1)", "Sell things", "Build things");
            _site.Sql("INSERT INTO Applications (FirstName, LastName, JobOpeningID) VALUES ('Ann', 'Lee', 1), ('Bob', 'Ray', 2)");

            WebPage search = _site.Browser().Get("/JobOpenings/SearchJobOpenings.aspx");
            Assert.DoesNotContain("Build things", search.Text);

            // Filtering by position 2 picks the Engineer opening only.
            WebPage found = search.Post(target: "_Button", values: new[] { "JobPositionFilter", "2" });
            // The Expiration Date label is followed directly by Description because that date was
            // never set.
            Assert.Contains("Position Engineer Open Date 2/1/2026 Expiration Date Description Build things", found.Text);
            // The applications listed are only those pointing at the shown opening, so Bob shows
            // and Ann does not.
            Assert.Contains("Available To Start Bob Ray", found.Text);
            Assert.DoesNotContain("Ann", found.Text);

            // An opening named in the address is shown without any filter.
            WebPage named = _site.Browser().Get("/JobOpenings/SearchJobOpenings.aspx?JobOpenings=1");
            Assert.Contains("Description Sell things", named.Text);
        }
    }
}
