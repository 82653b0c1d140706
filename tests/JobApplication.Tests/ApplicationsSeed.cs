/*
 * Rebuilds the applications data from empty: deleting every row and the sqlite_sequence entries
 * first lets the explicit IDs below be inserted without clashes.
 */
namespace JobApplication.Tests
{
    /// <summary>Two applications (Anne Smith for an Engineer opening, Bob Jones for a Clerk one) with their education and employment history.</summary>
    public static class ApplicationsSeed
    {
        /// <summary>
        /// The inserts run in order so that each row refers only to IDs inserted above it. Anne
        /// gets two employment rows and Bob gets one, and Bob's Image is NULL. Dates are written as
        /// ISO text.
        /// </summary>
        public static void Seed(Site site)
        {
            site.Sql("DELETE FROM Applications; DELETE FROM Education; DELETE FROM EmploymentHistory; DELETE FROM JobOpenings; DELETE FROM Positions; DELETE FROM sqlite_sequence");
            site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, 'Engineer'), (2, 'Clerk')");
            site.Sql("INSERT INTO JobOpenings (ID0, JobPosition, OpenDate, ExpirationDate, Description) VALUES (1, 1, '2024-01-10', '2024-03-01', 'Builds things'), (2, 2, '2024-02-01', '2024-04-01', 'Files papers')");
            site.Sql("INSERT INTO Applications (ID0, FirstName, LastName, City, State, Image, AvaliableToStart, JobOpeningID) VALUES (1, 'Anne', 'Smith', 'Boston', 'MA', 'img', '2024-05-01', 1), (2, 'Bob', 'Jones', 'Austin', 'TX', NULL, '2024-06-15', 2)");
            site.Sql("INSERT INTO Education (ApplicationID, SchoolName) VALUES (1, 'MIT'), (2, 'UT')");
            site.Sql("INSERT INTO EmploymentHistory (ApplicantID, EmployerName, DateStarted, DateLeft) VALUES (1, 'Acme', '2014-07-01', '2018-07-01'), (1, 'Globex', '2018-08-01', '2020-08-01'), (2, 'Initech', '2012-07-01', '2015-01-01')");
        }
    }
}
