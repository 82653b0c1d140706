using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace JobApplication.Tests
{
    /// <summary>The seeding and the reading back of the site's database by the tests of the Applications pages.</summary>
    internal static class ApplicationsRows
    {
        /// <summary>Empties the applications' tables and adds two job openings: 1 (Engineer) and 2 (Clerk).</summary>
        public static void Reset(Site site)
        {
            site.Sql("DELETE FROM Applications; DELETE FROM Education; DELETE FROM EmploymentHistory; DELETE FROM JobOpenings; DELETE FROM Positions; DELETE FROM sqlite_sequence");
            site.Sql("INSERT INTO Positions (ID0, Title) VALUES (1, @p0), (2, @p1)", "Engineer", "Clerk");
            site.Sql("INSERT INTO JobOpenings (ID0, JobPosition) VALUES (1, 1), (2, 2)");
        }

        /// <summary>The rows of the query, each as its values joined by '|', the rows joined by "; ".</summary>
        public static string Read(Site site, string sql)
        {
            List<string> rows = new List<string>();
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + site.DatabaseFile))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (SqliteDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            string[] values = new string[reader.FieldCount];
                            for (int i = 0; i < values.Length; i++) values[i] = reader[i].ToString();
                            rows.Add(string.Join("|", values));
                        }
                }
            }
            return string.Join("; ", rows);
        }
    }
}
