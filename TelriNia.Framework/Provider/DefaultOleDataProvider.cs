using System;
using System.Data;
using System.Data.OleDb;
using TelriNia.Framework.Component;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Base of the OLE DB data providers. Every command runs on the one connection assigned to
    /// OleDbConnection, which is reopened when it is found closed.
    /// </summary>
    public abstract class DefaultOleDataProvider
    {
        protected string _connectionString;

        protected OleDbConnection OleDbConnection { get; set; }

        protected OleDbConnection Open()
        {
            OleDbConnection connection = new OleDbConnection(_connectionString);
            connection.Open();
            return connection;
        }

        public void Close()
        {
            if (OleDbConnection != null)
            {
                OleDbConnection.Close();
            }
        }

        private OleDbCommand CreateCommand(string commandText, OleParameterList parameters)
        {
            if (OleDbConnection.State != ConnectionState.Open)
            {
                OleDbConnection.Open();
            }
            OleDbCommand command = new OleDbCommand(commandText, OleDbConnection);
            if (parameters != null)
            {
                parameters.CopyTo(command);
            }
            return command;
        }

        private static T Create<T>(IDataRecord record) where T : DataComponentBase, new()
        {
            T item = new T();
            item.Parse(record);
            return item;
        }

        protected int ExecuteNonQuery(string commandText, OleParameterList parameters)
        {
            lock (OleDbConnection)
            {
                return CreateCommand(commandText, parameters).ExecuteNonQuery();
            }
        }

        protected object ExecuteScalar(string commandText, OleParameterList parameters)
        {
            lock (OleDbConnection)
            {
                return CreateCommand(commandText, parameters).ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns an open reader; the caller reads it and the connection stays usable meanwhile.
        /// </summary>
        protected OleDbDataReader ExecuteReader(string commandText, OleParameterList parameters)
        {
            lock (OleDbConnection)
            {
                return CreateCommand(commandText, parameters).ExecuteReader();
            }
        }

        /// <summary>
        /// Maps the first row, or returns null when there is none.
        /// </summary>
        protected T ExecuteReader<T>(string commandText, OleParameterList parameters) where T : DataComponentBase, new()
        {
            lock (OleDbConnection)
            {
                using (OleDbDataReader reader = CreateCommand(commandText, parameters).ExecuteReader())
                {
                    return reader.Read() ? Create<T>(reader) : null;
                }
            }
        }

        protected ComponentCollection<T> ExecuteBatchReader<T>(string commandText) where T : DataComponentBase, new()
        {
            return ExecuteBatchReader<T>(commandText, null);
        }

        /// <summary>
        /// Maps every row; an empty result gives an empty collection.
        /// </summary>
        protected ComponentCollection<T> ExecuteBatchReader<T>(string commandText, OleParameterList parameters) where T : DataComponentBase, new()
        {
            return ReadRows<T>(commandText, parameters, 0, int.MaxValue);
        }

        /// <summary>
        /// Counts the matching rows, then reads the rows of page.PageIndex (1-based). Both statements
        /// bind page.OleParams.
        /// </summary>
        public ComponentCollection<T> Paging<T>(PagingComponent page) where T : DataComponentBase, new()
        {
            string countText = string.Format("select count(*) from {0} where {1}", page.Table, page.Condition);
            page.PageComponent.Records = Convert.ToInt32(ExecuteScalar(countText, page.OleParams));

            int skip = (page.PageIndex - 1) * page.PageSize;
            string selectText = string.Format("select top {0} * from {1} where {2} order by {3}",
                skip + page.PageSize, page.Table, page.Condition, page.OrderBy);
            ComponentCollection<T> result = ReadRows<T>(selectText, page.OleParams, skip, page.PageSize);
            result.Paging = page;
            return result;
        }

        /// <summary>
        /// Maps at most take rows after skipping the first skip rows.
        /// </summary>
        private ComponentCollection<T> ReadRows<T>(string commandText, OleParameterList parameters, int skip, int take) where T : DataComponentBase, new()
        {
            ComponentCollection<T> list = new ComponentCollection<T>();
            lock (OleDbConnection)
            {
                using (OleDbDataReader reader = CreateCommand(commandText, parameters).ExecuteReader())
                {
                    for (int row = 0; list.Count < take && reader.Read(); row++)
                    {
                        if (row >= skip)
                        {
                            list.Add(Create<T>(reader));
                        }
                    }
                }
            }
            return list;
        }
    }
}
