/*
 * Exercises the shared pages through the running site: the CSV import window, the export of a
 * field's stored value, and a page method for type-ahead.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace JobApplication.Tests
{
    /// <summary>The shared pages and page methods: import, a field's value, the type-ahead.</summary>
    [Collection("Site")]
    public class SharedPagesTests
    {
        private readonly Site _site;

        public SharedPagesTests(Site site) { _site = site; }

        [Fact]
        public void ImportsTheRowsOfACsvFileOrNoneWhenARowIsBad()
        {
            _site.Sql("DELETE FROM Departments");
            Browser browser = _site.Browser();
            WebPage list = browser.Get("/Departments/ShowDepartmentsTable.aspx");
            // The import link sits in a window.open call with HTML-encoded quotes; the group keeps
            // the path after the leading "..".
            string importUrl = Regex.Match(list.Html, @"window\.open\(&#39;\.\.(/Shared/SelectFileToImport\.aspx\?TableName=[^&]+)&#39;").Groups[1].Value;

            WebPage bad = browser.Get(importUrl).Upload("ImportFile", "bad.csv", "Name,ID0\r\nFinance,\r\nLegal,one\r\n", "ImportButton");
            // Row 1 is the header, so the second data row is row 3; its ID0 "one" is not a number,
            // while the empty ID0 on row 2 passes.
            Assert.Equal(new[] { "Row 3 of the file: 'one' is not a valid number for ID0." }, bad.Alerts);
            // With one bad row, nothing is imported, not even the good Finance row.
            Assert.DoesNotContain("Finance", browser.Get("/Departments/ShowDepartmentsTable.aspx").Text);

            WebPage done = browser.Get(importUrl).Upload("ImportFile", "departments.csv", "Name\r\nFinance\r\n\"Legal, Tax\"\r\n", "ImportButton");
            // After a good import the window posts back to its opener and closes itself.
            Assert.Contains("window.opener.__doPostBack('ChildWindowPostBack', ''); window.close();", done.Html);
            // The quoted field keeps its comma as part of one name.
            Assert.Matches("Name Finance Legal, Tax Page", browser.Get("/Departments/ShowDepartmentsTable.aspx").Text);
        }

        [Fact]
        public void SendsTheStoredValueOfARecordsImage()
        {
            _site.Sql("DELETE FROM Applications");
            _site.Sql("INSERT INTO Applications (FirstName, Image) VALUES (@p0, @p1)", "Anne", "anne.png");

            WebPage list = _site.Browser().Get("/Applications/ShowApplicationsTable.aspx");
            // The src attribute holds the URL HTML-encoded, so it is decoded before the request.
            string imageUrl = Regex.Match(list.Html, @"src=""\.\.(/Shared/ExportFieldValue\.aspx\?[^""]+)""").Groups[1].Value;
            // The response body is the stored column value itself.
            Assert.Equal("anne.png", _site.Browser().Get(System.Net.WebUtility.HtmlDecode(imageUrl)).Html);
        }

        [Fact]
        public void TypeAheadAnswersWithTheMatchingNames()
        {
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1), (@p2)", "Research", "Resources", "Sales");

            // "res" matches Research and Resources but not Sales, in any case. The page method
            // answers in the "d" wrapper, and each name arrives as a quoted JSON string inside the
            // array.
            Assert.Equal("{\"d\":[\"\\\"Research\\\"\",\"\\\"Resources\\\"\"]}", _site.TypeAhead("/Departments/ShowDepartmentsTable.aspx/GetAutoCompletionList_DepartmentsSearch", "res"));
        }
    }
}
