using System.Configuration;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace JobApplication.Tests
{
    /// <summary>Makes a fresh test database from the shipped schema and points the connection at it.</summary>
    public static class TestDatabase
    {
        private const string ConnectionString = "Data Source=JobApplication.Tests.db";

        public static void Create()
        {
            File.Delete("JobApplication.Tests.db");
            using (SqliteConnection connection = new SqliteConnection(ConnectionString))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = File.ReadAllText("JobApplication.sql");
                    command.ExecuteNonQuery();
                }
            }
            // Once a test has touched ASP.NET, Mono reads the settings of a web site, which lack the
            // test's App.config: the setting is added to them.
            ConnectionStringSettingsCollection settings = ConfigurationManager.ConnectionStrings;
            if (settings["JobApplication"] == null)
            {
                typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
                settings.Add(new ConnectionStringSettings("JobApplication", ConnectionString));
            }
        }
    }
}
