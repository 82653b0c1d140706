// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
using BaseClasses.Data;

namespace BaseClasses.Utils
{
    /// <summary>
    /// One database transaction for the current request: StartTransaction opens it (calls may nest),
    /// CommitTransaction or RollBackTransaction ends its work, and the outermost EndTransaction rolls
    /// back what was not committed and closes the connection.
    /// </summary>
    public class DbUtils
    {
        public static void StartTransaction() { ConnectionScope.Start(); }

        public static void CommitTransaction() { ConnectionScope.Commit(); }

        public static void RollBackTransaction() { ConnectionScope.RollBack(); }

        public static void EndTransaction() { ConnectionScope.End(); }
    }
}
