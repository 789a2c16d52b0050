// Stands in for the Jet OLE DB provider (System.Data.OleDb): the work goes to SQLite through Mono.Data.Sqlite.
using Mono.Data.Sqlite;
using TelriNia.Framework.Utility;

namespace System.Data.OleDb
{
    /// <summary>
    /// Opens the SQLite file named by the Jet connection string's Data Source. |DataDirectory| is the
    /// AppDomain's "DataDirectory" when set, else the site's App_Data folder.
    /// </summary>
    public sealed class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
        }

        public void Open()
        {
            string source = null;
            foreach (string part in ConnectionString.Split(';'))
            {
                int i = part.IndexOf('=');
                if (i > 0 && part.Substring(0, i).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    source = part.Substring(i + 1).Trim();
                }
            }
            string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? PathUtility.RootPath + "App_Data";
            source = source.Replace("|DataDirectory|", dir.TrimEnd('/', '\\') + "/");
            // Like Jet, a missing database file is an error rather than a new empty database.
            Sqlite = new SqliteConnection("Data Source=" + source + ";FailIfMissing=True");
            Sqlite.Open();
        }

        public void Close()
        {
            if (Sqlite != null)
            {
                Sqlite.Close();
            }
        }
    }
}
