// Stand-in for SQL Server Compact 3.5 over SQLite: the connection. The rows live in a SQLite file at the
// connection string's Data Source (the .sdf path).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string m_ConnectionString = string.Empty;

        internal SqliteConnection Inner { get; private set; }

        /// <summary>
        /// SQL Server Compact lets readers share a connection, and so does SQLite. LINQ to SQL shares only
        /// when the string it reads back names MultipleActiveResultSets; else it copies an open reader into a
        /// DataTable typed by the schema, and SQLite can't tell an Int from a BigInt in a computed column.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                return m_ConnectionString.IndexOf("MultipleActiveResultSets", StringComparison.OrdinalIgnoreCase) < 0
                    ? m_ConnectionString.TrimEnd(';') + ";MultipleActiveResultSets=true" : m_ConnectionString;
            }
            set { m_ConnectionString = value ?? string.Empty; }
        }

        public override string Database { get { return DataSource; } }

        public override string DataSource { get { return PathOf(m_ConnectionString); } }

        public override string ServerVersion { get { return "3.5.0.0"; } }

        public override ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>
        /// Opens the file, which must exist as with SQL Server Compact (SqlCeEngine makes it).
        /// </summary>
        public override void Open()
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = DataSource, FailIfMissing = true };
            var connection = new SqliteConnection(builder.ToString());
            connection.Open();
            using (var command = new SqliteCommand("PRAGMA foreign_keys = ON", connection))
            {
                command.ExecuteNonQuery();
            }
            Inner = connection;
        }

        public override void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact has one database per file.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SqlCeTransaction(this, isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        internal static string PathOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object path;
            return builder.TryGetValue("Data Source", out path) ? (string)path : string.Empty;
        }
    }
}
