// Stand-in for SQL Server Compact 3.5 over SQLite: the command. It keeps LINQ to SQL's T-SQL and
// parameters, and runs the SQLite form of the text (TSql.Rewrite) with the values as SQLite stores them.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand m_Command = new SqliteCommand();
        private SqlCeConnection m_Connection;

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return m_Connection; }
            set { m_Connection = (SqlCeConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return m_Command.Parameters; } }

        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqliteParameter();
        }

        public override int ExecuteNonQuery()
        {
            string alteredTable = TSql.ForeignKeyTable(CommandText);
            if (alteredTable != null)
            {
                return AddForeignKey(alteredTable);
            }
            return Prepared().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return Prepared().ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(Prepared().ExecuteReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Command.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the SQLite text, connection and transaction, and turns the values into the forms the
        /// rewritten SQL compares with: dates as sortable text, Guids as text, bools as 0/1.
        /// </summary>
        private SqliteCommand Prepared()
        {
            m_Command.Connection = m_Connection.Inner;
            var transaction = DbTransaction as SqlCeTransaction;
            m_Command.Transaction = transaction == null ? null : transaction.Inner;
            var textParameters = new List<string>();
            foreach (SqliteParameter parameter in m_Command.Parameters)
            {
                object value = parameter.Value;
                if (value is string)
                {
                    textParameters.Add(parameter.ParameterName);
                }
                parameter.ResetDbType();
                parameter.Value = value is DateTime ? TSql.DateText((DateTime)value)
                    : value is Guid || value is char ? value.ToString()
                    : value is bool ? ((bool)value ? 1L : 0L)
                    : value is decimal ? System.Convert.ToDouble(value, CultureInfo.InvariantCulture)
                    : value;
            }
            m_Command.CommandText = TSql.Rewrite(CommandText, textParameters);
            return m_Command;
        }

        /// <summary>
        /// SQLite has no ALTER TABLE … ADD CONSTRAINT. CreateDatabase sends it right after CREATE TABLE, while
        /// the table is empty: the table is made again with the constraint inside.
        /// </summary>
        private int AddForeignKey(string table)
        {
            var connection = m_Connection.Inner;
            string create;
            using (var command = new SqliteCommand("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @name", connection))
            {
                command.Parameters.AddWithValue("@name", table);
                create = (string)command.ExecuteScalar();
                command.CommandText = "SELECT EXISTS (SELECT 1 FROM [" + table + "])";
                if (System.Convert.ToInt64(command.ExecuteScalar()) != 0)
                {
                    throw new NotSupportedException("A foreign key is added here only to an empty table: " + table);
                }
            }
            int close = create.LastIndexOf(')');
            create = create.Substring(0, close) + ", " + TSql.ForeignKeyClause(CommandText) + create.Substring(close);
            using (var command = new SqliteCommand("DROP TABLE [" + table + "]; " + create, connection))
            {
                command.ExecuteNonQuery();
            }
            return 0;
        }
    }
}
