/*
 * OLE DB data provider for the CSPlus data source, kept as one instance that the static
 * constructor creates and Instance() returns. A static connection field is opened on the first
 * initialization and set as the provider's OleDbConnection. Each query method builds SQL text and
 * a parameter list and passes them to the base ExecuteNonQuery, ExecuteScalar or ExecuteReader.
 */
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;
using TelriNia.Plus.Component;

namespace TelriNia.Plus.DataAccess
{
    internal class PlusDataProvider : DefaultOleDataProvider
    {
        /// <exclude/>
        private const string DataProviderName = "CSPlus";
        /// <exclude/>
        private static PlusDataProvider dataProvider;
        /// <exclude/>
        private static OleDbConnection oleDbConnection;

        static PlusDataProvider()
        {
            // dataProvider must be assigned before Initialize runs, because Initialize writes to
            // dataProvider.OleDbConnection rather than to this. Swapping these two lines would
            // throw a NullReferenceException.
            PlusDataProvider.dataProvider = new PlusDataProvider();
            PlusDataProvider.dataProvider.Initialize(PlusDataProvider.DataProviderName);
        }

        internal static PlusDataProvider Instance()
        {
            return PlusDataProvider.dataProvider;
        }

        /// <exclude/>
        public void Initialize(string oleDbName)
        {
            // The connection string is looked up only while it is still null, and the connection
            // is opened only while the static field is null, so calling Initialize again reuses
            // both.
            if (base._connectionString == null)
            {
                base._connectionString = DataProviderHelper.GetOleDbConnectionStriong(oleDbName);
            }
            if (oleDbConnection == null)
            {
                oleDbConnection = base.Open();
            }
            PlusDataProvider.dataProvider.OleDbConnection = oleDbConnection;
        }

        public int UpdateCount(int id)
        {
            // Adds 1 to TopLevel of the [TB] row with the given Id. An id that matches no row
            // changes nothing.
            string commandText = @" update [TB] set TopLevel = TopLevel + 1 where Id = @Id ";
            OleParameterList paramers = new OleParameterList();
            paramers.Add("@Id", OleDbType.Integer).Value = id;
            return base.ExecuteNonQuery(commandText, paramers);
        }

        public int GetCount()
        {
            string commandText = @" select count(1) from [TB]  ";
            // No parameters are needed, so a typed null list is passed and the scalar result is
            // unboxed as int.
            return (int)base.ExecuteScalar(commandText, (OleParameterList)null);
        }

        public string Select()
        {
            string commandText = @" select * from [TB] where Id=@Id ";
            OleParameterList paramers = new OleParameterList();
            // The Id is fixed at 1, so this always reads the [TB] row with Id 1.
            paramers.Add("@Id", OleDbType.Integer).Value = 1;
            // The literal text "null", not a null reference, is returned when no row matches.
            string title = "null";
            // The connection stays locked while the reader is open, and the reader is closed.
            lock (OleDbConnection)
            using (OleDbDataReader dr = base.ExecuteReader(commandText, paramers))
            {
                // Each row read overwrites title, so if several rows match, the last one's Title
                // is kept.
                while (dr.Read())
                {
                    title = (string)dr["Title"];
                }
            }
            return title;
        }

        public void Close()
        {
            base.Close();
        }

        public GuestBook GuestBookSelectById(int id)
        {
            string commandText = @" select  * from [GuestBook] where Id = @Id  ";
            OleParameterList paramers = new OleParameterList();
            paramers.Add("@Id", OleDbType.Integer).Value = id;
            // Turning the result row into a GuestBook is left to the base
            // ExecuteReader<GuestBook>.
            return base.ExecuteReader<GuestBook>(commandText, paramers);
        }

        public int GuestBookInsert(GuestBook value)
        {
            // Id is left out of the column list so the database supplies it. OLE DB binds
            // parameters by position, so the Add calls below must follow the placeholder order in
            // this text.
            string commandText = @" Insert Into [GuestBook](Content,CreateDate,Email,Ip,NickName,Status,ThreadId,Title,UserId)Values(@Content,@CreateDate,@Email,@Ip,@NickName,@Status,@ThreadId,@Title,@UserId)  ";
            OleParameterList paramers = new OleParameterList();
            paramers.Add("@Content", OleDbType.VarWChar).Value = value.Content;
            paramers.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            paramers.Add("@Email", OleDbType.VarWChar).Value = value.Email;
            paramers.Add("@Ip", OleDbType.VarWChar).Value = value.Ip;
            paramers.Add("@NickName", OleDbType.VarWChar).Value = value.NickName;
            paramers.Add("@Status", OleDbType.TinyInt).Value = value.Status;
            paramers.Add("@ThreadId", OleDbType.Integer).Value = value.ThreadId;
            paramers.Add("@Title", OleDbType.VarWChar).Value = value.Title;
            paramers.Add("@UserId", OleDbType.Integer).Value = value.UserId;
            return base.ExecuteNonQuery(commandText, paramers);
        }

        public int GuestBookUpdateById(GuestBook value)
        {
            string commandText = @"  Update  [GuestBook] set   [Content] = @Content , [CreateDate] = @CreateDate , [Email] = @Email , [Ip] = @Ip , [NickName] = @NickName , [Status] = @Status , [ThreadId] = @ThreadId , [Title] = @Title , [UserId] = @UserId where [Id] = @Id   ";
            OleParameterList paramers = new OleParameterList();
            paramers.Add("@Content", OleDbType.VarWChar).Value = value.Content;
            paramers.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            paramers.Add("@Email", OleDbType.VarWChar).Value = value.Email;
            paramers.Add("@Ip", OleDbType.VarWChar).Value = value.Ip;
            paramers.Add("@NickName", OleDbType.VarWChar).Value = value.NickName;
            paramers.Add("@Status", OleDbType.TinyInt).Value = value.Status;
            paramers.Add("@ThreadId", OleDbType.Integer).Value = value.ThreadId;
            paramers.Add("@Title", OleDbType.VarWChar).Value = value.Title;
            paramers.Add("@UserId", OleDbType.Integer).Value = value.UserId;
            // Id is added last because @Id is the last placeholder, in the where clause.
            paramers.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(commandText, paramers);
        }

        public int GuestBookDeleteById(int id)
        {
            string commandText = @" delete from [GuestBook]  where Id = @Id  ";
            OleParameterList paramers = new OleParameterList();
            paramers.Add("@Id", OleDbType.Integer).Value = id;
            return base.ExecuteNonQuery(commandText, paramers);
        }
    }
}
