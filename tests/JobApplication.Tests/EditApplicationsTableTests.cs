/*
 * Drives the Applications grid page through one browser session over rows seeded by SQL, then
 * reads the table back with SQL. Delete and add only change the page; the save post writes them
 * together.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class EditApplicationsTableTests
    {
        private readonly Site _site;

        public EditApplicationsTableTests(Site site) { _site = site; }

        [Fact]
        public void SavesAddedEditedAndDeletedRowsTogether()
        {
            ApplicationsRows.Reset(_site);
            _site.Sql("INSERT INTO Applications (ID0, FirstName, LastName, State) VALUES (1, 'Ann', 'Smith', 'MA'), (2, 'Bob', 'Jones', 'CO')");

            Browser browser = _site.Browser();
            // The alert list is compared whole, so this one message must be the only alert.
            Assert.Equal(new[] { "Please select a record first." }, browser.Get("/Applications/EditApplicationsTable.aspx").Post(click: "ApplicationsEditButton").Alerts);

            WebPage grid = browser.Get("/Applications/EditApplicationsTable.aspx").Post(click: "ApplicationsDeleteButton", values: new[] { "ApplicationsTableControlRepeater$ctl01$ApplicationsRecordRowSelection", "on" })
                .Post(click: "ApplicationsAddButton");
            Assert.Equal("1|Ann; 2|Bob", ApplicationsRows.Read(_site, "SELECT ID0, FirstName FROM Applications ORDER BY ID0"));
            // Adding puts the new row first as ctl00, so Ann moves to ctl01 and gets the City,
            // while Bob, ticked before the add, is left out.
            grid.Post(click: "ApplicationsSaveButton", values: new[] {
                "ApplicationsTableControlRepeater$ctl00$FirstName", "Cy", "ApplicationsTableControlRepeater$ctl00$State", "TX",
                "ApplicationsTableControlRepeater$ctl00$JobOpeningID", "1", "ApplicationsTableControlRepeater$ctl01$City", "Boston" });

            // The new row takes ID0 3, next after 1 and 2.
            Assert.Equal("1|Ann|Boston|MA|; 3|Cy||TX|1", ApplicationsRows.Read(_site, "SELECT ID0, FirstName, City, State, JobOpeningID FROM Applications ORDER BY ID0"));
        }
    }
}
