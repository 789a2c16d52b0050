using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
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
                    command.CommandText = File.ReadAllText(Path.Combine(Site.Root, "site/App_Data/TelriNia.sql"));
                    command.ExecuteNonQuery();
                }
            }
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            // Mono's System.Web swaps in a configuration system that maps the current request's
            // path to a hosted Web.config, which fails outside a host; the test process keeps its own.
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new[] { Activator.CreateInstance(client, true) });
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
