using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace TelriNia.Tests.Harness
{
    /// <summary>
    /// A fresh database built from the shipped SQL; the test config's connection strings reach it
    /// through |DataDirectory|.
    /// </summary>
    public class Database
    {
        public Database()
        {
            string dir = Path.Combine(Path.GetTempPath(), "telrinia-db-" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            Directory.CreateDirectory(dir);
            using (var connection = new SqliteConnection("Data Source=" + dir + "TelriNia.db"))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = File.ReadAllText(Path.Combine(Site.Root, "002_TelriNiaWeb/site/App_Data/TelriNia.sql"));
                    command.ExecuteNonQuery();
                }
            }
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
