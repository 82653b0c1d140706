/*
 * Checks the positions page that opens each position's job openings in a row of its own. On load
 * the first position is open. Clicking another opens that one too, so both stay expanded. The
 * second test covers the HTML encoding of a long description and the type-ahead for a title
 * containing plus signs.
 */
using Xunit;

namespace JobApplication.Tests
{
    [Collection("Site")]
    public class ShowPositionsTableInSeparateRowTests
    {
        private readonly Site _site;

        public ShowPositionsTableInSeparateRowTests(Site site) { _site = site; }

        [Fact]
        public void OpensTheJobOpeningsOfTheClickedPositionInASeparateRow()
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("DELETE FROM JobOpenings");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, 'Clerk'), (2, 'Driver')");
            _site.Sql("INSERT INTO JobOpenings (JobPosition, Description) VALUES (1, 'Front desk'), (2, 'Van route')");

            WebPage list = _site.Browser().Get("/Positions/ShowPositionsTableInSeparateRow.aspx");
            Assert.Contains("Clerk Department Open Date Expiration Date Description Front desk Driver Page", list.Text);

            // ctl01 is the second position, Driver. Front desk stays visible after the click, so
            // Clerk's row is not closed.
            WebPage opened = list.Post(click: "ctl00$PageContent$PositionsTableControlRepeater$ctl01$PositionsRowExpandCollapseRowButton");
            Assert.Contains("Description Front desk Driver Department Open Date Expiration Date Description Van route Page", opened.Text);
        }

        [Fact]
        public void ShowsALongDescriptionEncodedOnceAndSuggestsATitleTypedWithPlusSigns()
        {
            _site.Sql("DELETE FROM Positions");
            _site.Sql("DELETE FROM JobOpenings");
            _site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, 'C++ Developer'), (2, 'Clerk')");
            // The ampersand and the 100 x characters check that a long text is shown with its
            // encoding applied only once.
            _site.Sql("INSERT INTO JobOpenings (JobPosition, Description) VALUES (1, @p0)", "Research & development of the engine, " + new string('x', 100));

            // A bare "&" in the page text means it was encoded exactly once. A second encoding
            // would leave the visible text "&amp;".
            Assert.Contains("Research & development of the engine, xxx", _site.Browser().Get("/Positions/ShowPositionsTableInSeparateRow.aspx").Text);
            // The typed "c++" must match C++ Developer. Clerk is not suggested, so the plus signs
            // are not read as spaces.
            Assert.Equal("{\"d\":[\"\\\"C++ Developer\\\"\"]}", _site.TypeAhead("/Positions/ShowPositionsTableInSeparateRow.aspx/GetAutoCompletionList_PositionsSearch", "c++"));
        }
    }
}
