// Stands in for the Jet OLE DB provider (System.Data.OleDb): the work goes to SQLite through Mono.Data.Sqlite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Holds every row of the result, read when the command ran, so an unclosed reader keeps no
    /// lock on the database. Values have the CLR types Jet gives: Mono.Data.Sqlite already returns
    /// them by declared column type except for INTEGER columns and whole-number results (count(*),
    /// sums), which it gives as Int64 and which become Int32. Column types, byte/char streams and
    /// enumeration, which no caller uses, are not supported.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly string[] names;
        private readonly List<object[]> rows = new List<object[]>();
        private readonly int recordsAffected;
        private int row = -1;
        private bool closed;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = reader.GetName(i);
            }
            while (reader.Read())
            {
                object[] values = new object[count];
                for (int i = 0; i < count; i++)
                {
                    object value = reader.GetValue(i);
                    values[i] = value is long ? Convert.ToInt32(value) : value;
                }
                rows.Add(values);
            }
            recordsAffected = reader.RecordsAffected;
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return names.Length; }
        }

        public override bool HasRows
        {
            get { return rows.Count > 0; }
        }

        public override bool IsClosed
        {
            get { return closed; }
        }

        public override int RecordsAffected
        {
            get { return recordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override bool Read()
        {
            if (row < rows.Count)
            {
                row++;
            }
            return row < rows.Count;
        }

        public override bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// Close only sets the flag, so Read and GetValue keep working on the held rows. The
        /// System.Data.OleDb reader throws InvalidOperationException once it is closed.
        /// </summary>
        public override void Close()
        {
            closed = true;
        }

        /// <summary>
        /// Before the first Read, or after Read has returned false, row lies outside the list, so
        /// this throws ArgumentOutOfRangeException. The System.Data.OleDb reader throws
        /// InvalidOperationException there.
        /// </summary>
        public override object GetValue(int ordinal)
        {
            return rows[row][ordinal];
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, names.Length);
            Array.Copy(rows[row], values, count);
            return count;
        }

        public override string GetName(int ordinal)
        {
            return names[ordinal];
        }

        /// <summary>
        /// Exact name first, then ignoring case, as Jet's reader does.
        /// </summary>
        public override int GetOrdinal(string name)
        {
            int i = Array.IndexOf(names, name);
            if (i < 0)
            {
                i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            }
            if (i < 0)
            {
                throw new IndexOutOfRangeException(name);
            }
            return i;
        }

        public override string GetDataTypeName(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override Type GetFieldType(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override bool IsDBNull(int ordinal)
        {
            return GetValue(ordinal) is DBNull;
        }

        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }

        public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }

        public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }

        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }

        public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }

        public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }

        public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }

        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }

        public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }

        public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }

        public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }

        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }
    }
}
