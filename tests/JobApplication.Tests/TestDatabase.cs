using System.IO;
using Mono.Data.Sqlite;

namespace JobApplication.Tests
{
    /// <summary>Makes a fresh test database from the shipped schema, where App.config points the connection.</summary>
    public static class TestDatabase
    {
        public static void Create()
        {
            File.Delete("JobApplication.Tests.db");
            using (SqliteConnection connection = new SqliteConnection("Data Source=JobApplication.Tests.db"))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = File.ReadAllText("JobApplication.sql");
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
