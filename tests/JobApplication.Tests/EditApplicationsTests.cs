/*
 * Edits application 1 with its Education and EmploymentHistory rows on one page, then checks with
 * SQL that the save wrote the main record and both child tables together.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class EditApplicationsTests
    {
        private readonly Site _site;

        public EditApplicationsTests(Site site) { _site = site; }

        [Fact]
        public void SavesTheApplicationWithItsRowsAddedAndDeleted()
        {
            ApplicationsRows.Reset(_site);
            _site.Sql("INSERT INTO Applications (ID0, FirstName, JobOpeningID) VALUES (1, 'Ann', 1), (2, 'Bob', 2)");
            _site.Sql("INSERT INTO Education (ApplicationID, SchoolName) VALUES (1, 'MIT'), (1, 'Yale'), (2, 'CU')");

            WebPage edit = _site.Browser().Get("/Applications/EditApplications.aspx?Applications=1");
            // The Education rows are MIT then Yale, so the ctl01 delete button drops Yale.
            edit = edit.Post(click: "ctl00$PageContent$EducationTableControlRepeater$ctl01$EducationRowDeleteButton")
                .Post(click: "EmploymentHistoryAddButton");
            edit.Post(click: "SaveButton", values: new[] {
                "FirstName", "Anna", "JobOpeningID", "2", "EmploymentHistoryTableControlRepeater$ctl00$EmployerName", "Acme" });

            // Only application 1 changes: Bob already had JobOpeningID 2.
            Assert.Equal("1|Anna|2; 2|Bob|2", ApplicationsRows.Read(_site, "SELECT ID0, FirstName, JobOpeningID FROM Applications ORDER BY ID0"));
            // Bob's CU row survives, so the delete touched only the edited application's rows.
            Assert.Equal("1|MIT; 2|CU", ApplicationsRows.Read(_site, "SELECT ApplicationID, SchoolName FROM Education ORDER BY ID0"));
            // The added employment row is linked through ApplicantID to the saved application.
            Assert.Equal("1|Acme", ApplicationsRows.Read(_site, "SELECT ApplicantID, EmployerName FROM EmploymentHistory"));
        }
    }
}
