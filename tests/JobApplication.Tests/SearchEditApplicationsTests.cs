/*
 * Finds an application by name on the search-edit page, adds an Education row, and checks with SQL
 * that the save wrote only that application and its rows.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class SearchEditApplicationsTests
    {
        private readonly Site _site;

        public SearchEditApplicationsTests(Site site) { _site = site; }

        [Fact]
        public void FindsAnApplicationByNameAndSavesItWithItsRows()
        {
            ApplicationsRows.Reset(_site);
            _site.Sql("INSERT INTO Applications (ID0, FirstName, LastName) VALUES (1, 'Ann', 'Smith'), (2, 'Bob', 'Jones')");
            _site.Sql("INSERT INTO Education (ApplicationID, SchoolName) VALUES (1, 'MIT'), (2, 'CU')");

            WebPage found = _site.Browser().Get("/Applications/SearchEditApplications.aspx")
                .Post(target: "ApplicationsSearchButton$_Button", values: new[] { "ApplicationsSearch", "jones" });
            Assert.Contains("CU", found.Html);
            // Only Bob's Education row, CU, is on the page; Ann's MIT is not.
            Assert.DoesNotContain("MIT", found.Html);

            found.Post(click: "EducationAddButton").Post(click: "SaveButton", values: new[] {
                "City", "Denver", "EducationTableControlRepeater$ctl00$SchoolName", "Mines" });

            // Ann's City stays empty, so the save wrote only the found record.
            Assert.Equal("1|Ann|; 2|Bob|Denver", ApplicationsRows.Read(_site, "SELECT ID0, FirstName, City FROM Applications ORDER BY ID0"));
            // Mines is added after Bob's CU row with ApplicationID 2, the found record's key.
            Assert.Equal("1|MIT; 2|CU; 2|Mines", ApplicationsRows.Read(_site, "SELECT ApplicationID, SchoolName FROM Education ORDER BY ID0"));
        }
    }
}
