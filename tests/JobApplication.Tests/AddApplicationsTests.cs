/*
 * Drives the Add Applications page through the shared site's browser and then reads the database
 * directly through ApplicationsRows. The first test adds two education rows and one employment
 * row, saves with a date that does not parse, and expects an alert and no application stored. It
 * then corrects the date and expects the application plus its child rows keyed to the new ID. The
 * second test seeds application 7 and opens the page with a KeyValue query naming it, expecting a
 * save to copy that record's other fields into a new one.
 */
using Xunit;

namespace JobApplication.Tests
{
    /// <summary>
    /// The tests of the "Site" collection share one Site fixture and so one running site and
    /// database.
    /// </summary>
    [Collection("Site")]
    public class AddApplicationsTests
    {
        private readonly Site _site;

        public AddApplicationsTests(Site site) { _site = site; }

        [Fact]
        public void SavesANewApplicationAndThenItsRowsOnlyWhenAllOfThemParse()
        {
            ApplicationsRows.Reset(_site);
            WebPage add = _site.Browser().Get("/Applications/AddApplications.aspx")
                .Post(click: "EducationAddButton").Post(click: "EducationAddButton").Post(click: "EmploymentHistoryAddButton");

            WebPage bad = add.Post(click: "SaveButton", values: new[] {
                "FirstName", "Ann", "JobOpeningID", "2",
                "EducationTableControlRepeater$ctl00$SchoolName", "MIT", "EducationTableControlRepeater$ctl01$SchoolName", "Yale",
                "EmploymentHistoryTableControlRepeater$ctl00$EmployerName", "Acme",
                "EmploymentHistoryTableControlRepeater$ctl00$DateStarted", "someday" });
            Assert.Equal(new[] { "'someday' is not a valid date for Date Started." }, bad.Alerts);
            Assert.Equal("0", ApplicationsRows.Read(_site, "SELECT COUNT(*) FROM Applications"));

            // Only the corrected date is posted again from the refused page, yet the asserts below
            // expect Ann, MIT, Yale and Acme to be saved too, so the refused page must carry the
            // earlier values back.
            bad.Post(click: "SaveButton", values: new[] { "EmploymentHistoryTableControlRepeater$ctl00$DateStarted", "3/1/2020" });
            string id = ApplicationsRows.Read(_site, "SELECT ID0 FROM Applications WHERE FirstName = 'Ann' AND JobOpeningID = 2");
            Assert.Equal(id + "|MIT; " + id + "|Yale", ApplicationsRows.Read(_site, "SELECT ApplicationID, SchoolName FROM Education ORDER BY SchoolName"));
            // The CAST shows "3/1/2020" stored as 2020-03-01, so the date is read month first.
            Assert.Equal(id + "|Acme|2020-03-01 00:00:00", ApplicationsRows.Read(_site, "SELECT ApplicantID, EmployerName, CAST(DateStarted AS TEXT) FROM EmploymentHistory"));
        }

        [Fact]
        public void CopyLinkStartsFromTheFieldsOfTheApplicationNamed()
        {
            ApplicationsRows.Reset(_site);
            _site.Sql("INSERT INTO Applications (ID0, FirstName, City, JobOpeningID) VALUES (7, 'Bob', 'Denver', 1)");

            WebPage copy = _site.Browser().Get("/Applications/AddApplications.aspx?Applications="
                + System.Uri.EscapeDataString("<KeyValue><Column Name=\"ID0\">7</Column></KeyValue>"));
            copy.Post(click: "SaveButton", values: new[] { "FirstName", "Bea" });

            // The copy gets the next ID, 8, and keeps City and JobOpeningID from record 7, while
            // only FirstName takes the posted value.
            Assert.Equal("7|Bob|Denver|1; 8|Bea|Denver|1", ApplicationsRows.Read(_site, "SELECT ID0, FirstName, City, JobOpeningID FROM Applications ORDER BY ID0"));
        }
    }
}
