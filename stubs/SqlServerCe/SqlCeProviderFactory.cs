// Stand-in for SQL Server Compact 3.5 over SQLite (Mono.Data.Sqlite): the provider factory that
// LINQ to SQL gets through DbProviderFactories.GetFactory("System.Data.SqlServerCe.3.5").
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        /// <summary>
        /// DbProviderFactories reads this field.
        /// </summary>
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }
    }
}
