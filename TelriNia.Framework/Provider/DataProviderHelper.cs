using System.Configuration;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Reads connection strings from the connectionStrings section of the configuration.
    /// </summary>
    public static class DataProviderHelper
    {
        public static string GetCoreDbConnnectionString(string name)
        {
            return ConfigurationManager.ConnectionStrings[name].ConnectionString;
        }

        public static string GetOleDbConnectionStriong(string name)
        {
            return GetCoreDbConnnectionString(name);
        }
    }
}
