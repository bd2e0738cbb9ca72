// Stand-in for SQL Server Compact 3.5 over SQLite: the engine that DataContext.CreateDatabase() calls by
// reflection to make the database file.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string m_Path;

        public SqlCeEngine(string connectionString)
        {
            m_Path = SqlCeConnection.PathOf(connectionString);
        }

        /// <summary>
        /// Makes an empty database file; like SQL Server Compact, refuses a file that is already there.
        /// </summary>
        public void CreateDatabase()
        {
            if (File.Exists(m_Path))
            {
                throw new IOException("The database file already exists: " + m_Path);
            }
            SqliteConnection.CreateFile(m_Path);
        }

        public void Dispose()
        {
        }
    }
}
