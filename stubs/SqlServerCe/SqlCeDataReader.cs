// Stand-in for SQL Server Compact 3.5 over SQLite: the data reader LINQ to SQL's materializer is compiled
// against. SQLite hands back 64-bit integers, doubles and text; each getter turns the value into the CLR
// type that LINQ to SQL asks for, and GetValue follows the column's declared T-SQL type.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>
        {
            { "INT", typeof(int) }, { "INTEGER", typeof(int) }, { "BIGINT", typeof(long) }, { "SMALLINT", typeof(short) },
            { "TINYINT", typeof(byte) }, { "BIT", typeof(bool) }, { "DATETIME", typeof(DateTime) }, { "UNIQUEIDENTIFIER", typeof(Guid) },
            { "DECIMAL", typeof(decimal) }, { "NUMERIC", typeof(decimal) }, { "MONEY", typeof(decimal) }, { "FLOAT", typeof(double) },
            { "REAL", typeof(float) }, { "NVARCHAR", typeof(string) }, { "NCHAR", typeof(string) }, { "NTEXT", typeof(string) },
        };

        private readonly SqliteDataReader m_Reader;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            m_Reader = reader;
        }

        public override int Depth { get { return 0; } }

        public override int FieldCount { get { return m_Reader.FieldCount; } }

        public override bool HasRows { get { return m_Reader.HasRows; } }

        public override bool IsClosed { get { return m_Reader.IsClosed; } }

        public override int RecordsAffected { get { return m_Reader.RecordsAffected; } }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read()
        {
            return m_Reader.Read();
        }

        public override bool NextResult()
        {
            return m_Reader.NextResult();
        }

        public override void Close()
        {
            m_Reader.Close();
        }

        public override string GetName(int ordinal)
        {
            return m_Reader.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return m_Reader.GetOrdinal(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return m_Reader.GetDataTypeName(ordinal);
        }

        /// <summary>
        /// The CLR type of the column's declared T-SQL type (an IDENTITY key is declared INTEGER, and is an Int).
        /// </summary>
        public override Type GetFieldType(int ordinal)
        {
            string declared = Regex.Match(GetDataTypeName(ordinal), @"^\w*").Value.ToUpperInvariant();
            Type type;
            // A computed column has no declared type, so it falls back to the type SQLite's reader
            // reports, where SQL Server Compact would give the expression's own T-SQL type.
            return s_Types.TryGetValue(declared, out type) ? type : m_Reader.GetFieldType(ordinal);
        }

        public override bool IsDBNull(int ordinal)
        {
            return m_Reader.IsDBNull(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            object value = m_Reader.GetValue(ordinal);
            return value is DBNull ? value : As(value, GetFieldType(ordinal));
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        /// <summary>
        /// Each typed getter converts whatever SQLite stored through As. A 64-bit integer is
        /// narrowed by Convert.ChangeType, which throws OverflowException when the value does not
        /// fit, and text is parsed into a DateTime or Guid. SQL Server Compact's reader performs no
        /// such conversion: the column must already hold the requested type, or the call throws
        /// InvalidCastException.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return (bool)Get(ordinal, typeof(bool)); }

        public override byte GetByte(int ordinal) { return (byte)Get(ordinal, typeof(byte)); }

        public override char GetChar(int ordinal) { return (char)Get(ordinal, typeof(char)); }

        public override DateTime GetDateTime(int ordinal) { return (DateTime)Get(ordinal, typeof(DateTime)); }

        public override decimal GetDecimal(int ordinal) { return (decimal)Get(ordinal, typeof(decimal)); }

        public override double GetDouble(int ordinal) { return (double)Get(ordinal, typeof(double)); }

        public override float GetFloat(int ordinal) { return (float)Get(ordinal, typeof(float)); }

        public override Guid GetGuid(int ordinal) { return (Guid)Get(ordinal, typeof(Guid)); }

        public override short GetInt16(int ordinal) { return (short)Get(ordinal, typeof(short)); }

        public override int GetInt32(int ordinal) { return (int)Get(ordinal, typeof(int)); }

        public override long GetInt64(int ordinal) { return (long)Get(ordinal, typeof(long)); }

        public override string GetString(int ordinal) { return (string)Get(ordinal, typeof(string)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return m_Reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return m_Reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        /// <summary>
        /// LINQ to SQL copies an open reader into a DataTable typed by this schema when SubmitChanges runs
        /// while the reader is still read: each column takes its type from GetFieldType, as GetValue does.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            DataTable schema = m_Reader.GetSchemaTable();
            foreach (DataRow row in schema.Rows)
            {
                row["DataType"] = GetFieldType((int)row["ColumnOrdinal"]);
            }
            return schema;
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        private object Get(int ordinal, Type type)
        {
            return As(m_Reader.GetValue(ordinal), type);
        }

        private static object As(object value, Type type)
        {
            if (value is DBNull || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(DateTime))
            {
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Guid))
            {
                return value is byte[] ? new Guid((byte[])value) : new Guid((string)value);
            }
            if (type == typeof(string))
            {
                return value is DateTime ? TSql.DateText((DateTime)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (type == typeof(char))
            {
                return ((string)value)[0];
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
