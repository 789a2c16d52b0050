/*
 * OleDb data provider for the IpAddress table, kept as one shared instance. The static constructor
 * builds that instance and calls Initialize. Initialize loads the connection string for "CSTools"
 * once, opens one connection held in a static field, and hands it to the instance. Each IpAddress
 * method then runs parameterized SQL through the base class helpers.
 */
using System;
using System.Data.OleDb;
using TelriNia.Framework.Component;
using TelriNia.Core.Component;
using TelriNia.Framework.Provider;

namespace TelriNia.Core.DataAccess
{
    internal class ToolsDataProvider : DefaultOleDataProvider
    {
        private const string DataProviderName = "CSTools";
        private static ToolsDataProvider dataProvider;
        private static OleDbConnection _oleDbConnection;

        static ToolsDataProvider()
        {
            // dataProvider must be assigned before Initialize, because Initialize sets the
            // connection through this static field rather than through this.
            dataProvider = new ToolsDataProvider();
            dataProvider.Initialize(DataProviderName);
        }

        internal static ToolsDataProvider Instance()
        {
            return dataProvider;
        }

        public void Initialize(string oleDbName)
        {
            // Both null checks let repeated calls reuse the existing connection string and
            // connection instead of opening another.
            if (_connectionString == null)
            {
                _connectionString = DataProviderHelper.GetCoreDbConnnectionString(oleDbName);                
            }
            if (_oleDbConnection == null)
            {                
                _oleDbConnection = Open();
            }
            dataProvider.OleDbConnection = _oleDbConnection;
        }

        public new void Close()
        {
            base.Close();
        }

        public IpAddress IpAddressSelectById(int id)
        {
            string sql = " select  * from [IpAddress] where Id = @Id  ";
            OleParameterList parameters = new OleParameterList();
            parameters.Add("@Id", OleDbType.Integer).Value = id;
            return base.ExecuteReader<IpAddress>(sql, parameters);
        }

        public int IpAddressInsert(IpAddress value)
        {
            string sql = " Insert Into [IpAddress](City,Country,Ip1,Ip2)Values(@City,@Country,@Ip1,@Ip2)  ";
            OleParameterList parameters = new OleParameterList();
            // OleDb binds by position, so the Add order must match the placeholder order in the
            // SQL: City, Country, Ip1, Ip2.
            parameters.Add("@City", OleDbType.VarWChar).Value = value.City;
            parameters.Add("@Country", OleDbType.VarWChar).Value = value.Country;
            parameters.Add("@Ip1", OleDbType.Decimal).Value = value.Ip1;
            parameters.Add("@Ip2", OleDbType.Decimal).Value = value.Ip2;
            return base.ExecuteNonQuery(sql, parameters);
        }

        public int IpAddressUpdateById(IpAddress value)
        {
            string sql = "  Update  [IpAddress] set   [City] = @City , [Country] = @Country , [Ip1] = @Ip1 , [Ip2] = @Ip2  where Id = @Id  ";
            OleParameterList parameters = new OleParameterList();
            parameters.Add("@City", OleDbType.VarWChar).Value = value.City;
            parameters.Add("@Country", OleDbType.VarWChar).Value = value.Country;
            parameters.Add("@Ip1", OleDbType.Decimal).Value = value.Ip1;
            parameters.Add("@Ip2", OleDbType.Decimal).Value = value.Ip2;
            // @Id is added last because it is the last placeholder, in the where clause.
            parameters.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(sql, parameters);
        }

        public int IpAddressDeleteById(int id)
        {
            string sql = " delete from [IpAddress]  where Id = @Id  ";
            OleParameterList parameters = new OleParameterList();
            parameters.Add("@Id", OleDbType.Integer).Value = id;
            return base.ExecuteNonQuery(sql, parameters);
        }

    }
}
