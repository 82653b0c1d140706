// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
// It runs the tables' statements on SQLite (Mono.Data.Sqlite) in place of the SQL server the code was made for.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace BaseClasses.Data.SqlProvider
{
    public class MicrosoftDynamicSQLAdapter
    {
        public string ConnectionName { get; set; }

        /// <summary>What the table definition learns of the adapter: the SQL dialect it writes.</summary>
        public object AdapterMetaData { get { return "SQLite"; } }

        internal List<object[]> Query(SqlStatement statement)
        {
            return ConnectionScope.Run(ConnectionName, statement, delegate(SqliteCommand command)
            {
                List<object[]> rows = new List<object[]>();
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }

        internal int Execute(SqlStatement statement)
        {
            return ConnectionScope.Run(ConnectionName, statement, delegate(SqliteCommand command) { return command.ExecuteNonQuery(); });
        }

        internal object Scalar(SqlStatement statement)
        {
            return ConnectionScope.Run(ConnectionName, statement, delegate(SqliteCommand command) { return command.ExecuteScalar(); });
        }
    }
}
