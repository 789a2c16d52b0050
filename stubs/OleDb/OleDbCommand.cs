// Stands in for the Jet OLE DB provider (System.Data.OleDb): the work goes to SQLite through Mono.Data.Sqlite.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Runs Jet SQL on the connection's SQLite database after JetSql has rewritten it.
    /// </summary>
    public sealed class OleDbCommand
    {
        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Returns the number of rows the statement changed.
        /// </summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// First column of the first row, as the reader types it (count(*) gives an Int32); null
        /// when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            OleDbDataReader reader = ExecuteReader();
            return reader.Read() ? reader.GetValue(0) : null;
        }

        public OleDbDataReader ExecuteReader()
        {
            using (SqliteCommand command = Prepare())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                return new OleDbDataReader(reader);
            }
        }

        private SqliteCommand Prepare()
        {
            SqliteCommand command = Connection.Sqlite.CreateCommand();
            command.CommandText = JetSql.Rewrite(CommandText, Parameters, command.Parameters);
            return command;
        }
    }
}
