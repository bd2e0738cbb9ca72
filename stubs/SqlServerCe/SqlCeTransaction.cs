// Stand-in for SQL Server Compact 3.5 over SQLite: the transaction SubmitChanges opens.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection m_Connection;
        private readonly IsolationLevel m_IsolationLevel;

        internal SqlCeTransaction(SqlCeConnection connection, IsolationLevel isolationLevel)
        {
            m_Connection = connection;
            m_IsolationLevel = isolationLevel;
            // The isolation level is only stored and reported, and the SQLite transaction begins
            // without it; SQL Server Compact runs the transaction at that level.
            Inner = connection.Inner.BeginTransaction();
        }

        internal SqliteTransaction Inner { get; private set; }

        public override IsolationLevel IsolationLevel { get { return m_IsolationLevel; } }

        protected override DbConnection DbConnection { get { return m_Connection; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
