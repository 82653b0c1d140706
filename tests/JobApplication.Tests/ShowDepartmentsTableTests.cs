/*
 * Checks the departments list page. Sorting by name on one header click must also drive the CSV
 * export. The PDF report is turned back into text with the external pdftotext tool, so that tool
 * must be found on the path when the test runs.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowDepartmentsTableTests
    {
        private readonly Site _site;

        public ShowDepartmentsTableTests(Site site) { _site = site; }

        [Fact]
        public void ListsDepartmentsSortedByNameAndExportsThemToCsv()
        {
            _site.Sql("DELETE FROM Departments");
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1)", "Sales", "Research");

            WebPage list = _site.Browser().Get("/Departments/ShowDepartmentsTable.aspx");
            // Sales is inserted before Research, so the Research-first order can only come from
            // the single click on the header.
            WebPage sorted = list.Post(target: "NameLabel1");
            Assert.Matches("Name Research Sales", sorted.Text);

            WebPage csv = sorted.Post(click: "DepartmentsExportCSVButton");
            Assert.Equal("attachment; filename=\"Departments.csv\"", csv.Response.Content.Headers.ContentDisposition.ToString());
            // The CSV uses the current sort: a header line, then one line per department, each
            // ending in CRLF.
            Assert.Equal("Name\r\nResearch\r\nSales\r\n", csv.Html);
        }

        [Fact]
        public void ThePdfReportHoldsTheDepartments()
        {
            _site.Sql("DELETE FROM Departments");
            // The parentheses in the name check that they reach the PDF as text. The pattern
            // escapes them.
            _site.Sql("INSERT INTO Departments (Name) VALUES (@p0), (@p1)", "Sales (North)", "Research");

            WebPage pdf = _site.Browser().Get("/Departments/ShowDepartmentsTable.aspx").Post(click: "DepartmentsPDFButton");
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pdf.Response.Content.ReadAsByteArrayAsync().Result);
            // The "-" argument makes pdftotext write the text to standard output, which is then
            // read back.
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                // The character class [\s\S] spans the line breaks that pdftotext emits. Without a
                // sort, Sales (North) comes before Research, in insertion order.
                Assert.Matches(@"Departments[\s\S]*Name[\s\S]*Sales \(North\)[\s\S]*Research", text);
            }
            File.Delete(file);
        }
    }
}
