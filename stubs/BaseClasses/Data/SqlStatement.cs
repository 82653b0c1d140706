// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using Mono.Data.Sqlite;

namespace BaseClasses.Data
{
    /// <summary>SQL text with its values, which go into the command as parameters.</summary>
    internal class SqlStatement
    {
        public readonly List<object> Parameters = new List<object>();
        public string Text;

        public string AddParameter(object value)
        {
            Parameters.Add(value);
            return "@p" + (Parameters.Count - 1);
        }

        public static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        public SqliteCommand CreateCommand(SqliteConnection connection)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = Text;
            for (int i = 0; i < Parameters.Count; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, Parameters[i]));
            return command;
        }
    }

    /// <summary>
    /// The database connection of the current request (or thread): DbUtils starts and ends it, and
    /// every statement in between runs on it inside one transaction. Outside such a scope each
    /// statement opens and closes its own connection.
    /// </summary>
    internal class ConnectionScope
    {
        private const string ItemKey = "BaseClasses.Data.ConnectionScope";
        [System.ThreadStatic] private static ConnectionScope _threadScope;

        private SqliteConnection _connection;
        private SqliteTransaction _transaction;
        private int _depth;

        public static ConnectionScope Current
        {
            get { return HttpContext.Current != null ? (ConnectionScope)HttpContext.Current.Items[ItemKey] : _threadScope; }
            private set
            {
                if (HttpContext.Current != null) HttpContext.Current.Items[ItemKey] = value;
                else _threadScope = value;
            }
        }

        public static void Start()
        {
            if (Current == null) Current = new ConnectionScope();
            Current._depth++;
        }

        public static void Commit()
        {
            ConnectionScope scope = Current;
            if (scope != null && scope._transaction != null)
            {
                scope._transaction.Commit();
                scope._transaction = null;
            }
        }

        public static void RollBack()
        {
            ConnectionScope scope = Current;
            if (scope != null && scope._transaction != null)
            {
                scope._transaction.Rollback();
                scope._transaction = null;
            }
        }

        public static void End()
        {
            ConnectionScope scope = Current;
            if (scope == null || --scope._depth > 0) return;
            RollBack();
            if (scope._connection != null) scope._connection.Dispose();
            Current = null;
        }

        public static SqliteConnection Open(string connectionName)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionName];
            if (settings == null)
                throw new ConfigurationErrorsException("No connection string named " + connectionName + " is set.");
            SqliteConnection connection = new SqliteConnection(settings.ConnectionString);
            connection.Open();
            using (SqliteCommand pragma = connection.CreateCommand())
            {
                pragma.CommandText = "PRAGMA busy_timeout = 30000";
                pragma.ExecuteNonQuery();
            }
            return connection;
        }

        public delegate T Work<T>(SqliteCommand command);

        /// <summary>Runs a statement on the current scope's connection, or on a connection of its own.</summary>
        public static T Run<T>(string connectionName, SqlStatement statement, Work<T> work)
        {
            ConnectionScope scope = Current;
            if (scope == null)
            {
                using (SqliteConnection connection = Open(connectionName))
                using (SqliteCommand command = statement.CreateCommand(connection))
                    return work(command);
            }
            if (scope._connection == null) scope._connection = Open(connectionName);
            if (scope._transaction == null) scope._transaction = scope._connection.BeginTransaction();
            using (SqliteCommand command = statement.CreateCommand(scope._connection))
            {
                command.Transaction = scope._transaction;
                return work(command);
            }
        }
    }
}
