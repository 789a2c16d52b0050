/*
 * Runs the SQL for user accounts, roles, groups, admin accounts and user logs over one OLE DB
 * connection held in a static field. A static constructor builds the single instance and
 * initializes it, so Instance() returns a provider that already has that shared connection. Each
 * method builds its SQL text, binds values in an OleParameterList and hands both to the base
 * class's ExecuteScalar, ExecuteReader, ExecuteBatchReader or ExecuteNonQuery. Most values travel
 * as parameters; only the TOP count and the day limit are formatted into the SQL text, both as
 * integers.
 */
using System.Data.OleDb;

using TelriNia.Core ;
using TelriNia.Core.Component ;

using TelriNia.Framework ; 
using TelriNia.Framework.Component ; 
using TelriNia.Framework.Provider;

namespace TelriNia.Core.DataAccess
{
    /// <summary>
    /// 用户数据访问
    /// </summary>
    internal class UserDataProvider :  DefaultOleDataProvider
    {
        /// <summary>
        /// The name handed to DataProviderHelper in Initialize to look up the connection string;
        /// changing it points every user query at a different database entry.
        /// </summary>
        private const string DataProviderName = "CSUser";       
        private static UserDataProvider dataProvider;

        /// <summary>
        /// Shared by every instance; once it is set, later Initialize calls reuse it rather than
        /// opening another connection.
        /// </summary>
        static private OleDbConnection _oleDbConnection;
        /// <summary>
        /// dataProvider must be assigned before Initialize runs, because Initialize writes the
        /// connection onto the static instance rather than onto this.
        /// </summary>
        static UserDataProvider()
        {
            dataProvider = new UserDataProvider();
            dataProvider.Initialize(UserDataProvider.DataProviderName);
        }

        /// <summary>
        /// The static constructor has already run by the time this returns, so callers never get an
        /// instance without a connection.
        /// </summary>
        internal static UserDataProvider Instance()
        {
            
            return dataProvider;
        }

        /// <summary>
        /// The opened connection is written onto the static singleton, not onto this, so calling
        /// Initialize on another instance leaves that instance's own OleDbConnection unchanged.
        /// </summary>
        public void Initialize(string oleDbName)
        {
            if (_connectionString == null)
            {
                // The connection string is looked up only while it is null, so later calls keep
                // the first value even if a different name is passed.
                _connectionString = DataProviderHelper.GetCoreDbConnnectionString(oleDbName);
            }

            if (_oleDbConnection == null)
            {
                // Open is called at most once for the type, because its result stays in the static
                // field.
                _oleDbConnection = Open();

            }

            dataProvider.OleDbConnection = _oleDbConnection;

        }

        /// <summary>
        /// The static field is not cleared here, so a later Initialize call does not open a new
        /// connection.
        /// </summary>
        public void Close()
        {
            base.Close();

        }
    
    #region User Account


        /// <summary>
        /// The scalar is turned into text and parsed as an int, and the count takes in every row,
        /// including accounts marked with Status 255 by UserAccountDeleteById.
        /// </summary>
        public int UserAccountSum()
        {
            string strOleDb = " select count(*) from [UserAccount]  ";


            return int.Parse(base.ExecuteScalar(strOleDb,null).ToString ());

        }


        /// <summary>
        /// None of the account lookups filter on Status, so an account marked by
        /// UserAccountDeleteById is still found. UserName is bound as VarChar here, while the
        /// insert and update bind it as VarWChar.
        /// </summary>
        public UserAccount UserAccountSelectByUserName(string userName)
        {
            string strOleDb = " select * from [UserAccount] where UserName = @UserName ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@UserName", OleDbType.VarChar).Value = userName;

            return base.ExecuteReader<UserAccount>(strOleDb, parameterList);
        }

        /// <summary>
        /// Same pattern as the user-name lookup, keyed on Nickname and bound as VarChar.
        /// </summary>
        public UserAccount UserAccountSelectByNickname(string nickname)
        {
            string strOleDb = " select * from [UserAccount] where Nickname = @Nickname  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Nickname", OleDbType.VarChar).Value = nickname;

            return base.ExecuteReader<UserAccount>(strOleDb, parameterList);
        }

        /// <summary>
        /// Exact match on Email, bound as VarChar like the other account lookups; the method
        /// returns a single UserAccount from ExecuteReader even if more than one row shares the
        /// email.
        /// </summary>
        public UserAccount UserAccountSelectByEmail(string email)
        {
            string strOleDb = " select * from [UserAccount] where Email = @Email ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Email", OleDbType.VarChar).Value = email;

            return base.ExecuteReader<UserAccount>(strOleDb, parameterList);
        }

        public UserAccount UserAccountSelectById(int id)
        {
            string strOleDb = " select "

                                 + " * from [UserAccount] where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteReader<UserAccount>(strOleDb, parameterList);
        }



        /// <summary>
        /// Id is not in the column list, so its value comes from the table definition, and the new
        /// Id is not read back here.
        /// </summary>
        public int UserAccountInsert(UserAccount value)
        {
            // The parameters below follow the VALUES list one for one, and OLE DB binds them by
            // position, so a column added to one list must be added at the same place in the
            // other.
            string strOleDb = " Insert Into [UserAccount](Email,GroupId,LastLoginIp,LastLoginTime,Logins,Nickname,RegIp,RegTime,Sex,[Status],TempTicket,TodayLoginErrors,UserName,[UserPass])Values(@Email,@GroupId,@LastLoginIp,@LastLoginTime,@Logins,@Nickname,@RegIp,@RegTime,@Sex,@Status,@TempTicket,@TodayLoginErrors,@UserName,@UserPass)  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Email", OleDbType.VarWChar).Value = value.Email;
            parameterList.Add("@GroupId", OleDbType.Integer).Value = value.GroupId;
            parameterList.Add("@LastLoginIp", OleDbType.VarWChar).Value = value.LastLoginIp;
            parameterList.Add("@LastLoginTime", OleDbType.Date).Value = value.LastLoginTime;
            parameterList.Add("@Logins", OleDbType.Integer).Value = value.Logins;
            parameterList.Add("@Nickname", OleDbType.VarWChar).Value = value.Nickname;
            parameterList.Add("@RegIp", OleDbType.VarWChar).Value = value.RegIp;
            parameterList.Add("@RegTime", OleDbType.Date).Value = value.RegTime;
            // Sex goes as TinyInt and Status as UnsignedTinyInt, so Status can carry 255, the
            // value UserAccountDeleteById writes.
            parameterList.Add("@Sex", OleDbType.TinyInt).Value = value.Sex;
            parameterList.Add("@Status", OleDbType.UnsignedTinyInt).Value = value.Status;
            parameterList.Add("@TempTicket", OleDbType.VarWChar).Value = value.TempTicket;
            parameterList.Add("@TodayLoginErrors", OleDbType.Integer).Value = value.TodayLoginErrors;
            parameterList.Add("@UserName", OleDbType.VarWChar).Value = value.UserName;
            parameterList.Add("@UserPass", OleDbType.VarWChar).Value = value.UserPass;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Every column is rewritten from the passed object, including RegIp, RegTime and UserPass,
        /// so the object should be one loaded by Id and then changed; a partly filled object writes
        /// its unset values over the stored ones.
        /// </summary>
        public int UserAccountUpdateById(UserAccount value)
        {
            string strOleDb = "  Update  [UserAccount] set "

                                + "   Email = @Email , GroupId = @GroupId , LastLoginIp = @LastLoginIp , LastLoginTime = @LastLoginTime , Logins = @Logins , Nickname = @Nickname , RegIp = @RegIp , RegTime = @RegTime , Sex = @Sex , Status = @Status , TempTicket = @TempTicket , TodayLoginErrors = @TodayLoginErrors , UserName = @UserName , UserPass = @UserPass " 

                                + " where Id = @Id   ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Email", OleDbType.VarWChar).Value = value.Email;
            parameterList.Add("@GroupId", OleDbType.Integer).Value = value.GroupId;
            parameterList.Add("@LastLoginIp", OleDbType.VarWChar).Value = value.LastLoginIp;
            parameterList.Add("@LastLoginTime", OleDbType.Date).Value = value.LastLoginTime;
            parameterList.Add("@Logins", OleDbType.Integer).Value = value.Logins;
            parameterList.Add("@Nickname", OleDbType.VarWChar).Value = value.Nickname;
            parameterList.Add("@RegIp", OleDbType.VarWChar).Value = value.RegIp;
            parameterList.Add("@RegTime", OleDbType.Date).Value = value.RegTime;
            parameterList.Add("@Sex", OleDbType.TinyInt).Value = value.Sex;
            parameterList.Add("@Status", OleDbType.UnsignedTinyInt).Value = value.Status;
            parameterList.Add("@TempTicket", OleDbType.VarWChar).Value = value.TempTicket;
            parameterList.Add("@TodayLoginErrors", OleDbType.Integer).Value = value.TodayLoginErrors;
            parameterList.Add("@UserName", OleDbType.VarWChar).Value = value.UserName;
            parameterList.Add("@UserPass", OleDbType.VarWChar).Value = value.UserPass;
            // @Id is added last because its placeholder comes last in the SQL, after the SET list.
            parameterList.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Does not remove the row: it sets Status to 255, so the account, its user name and its
        /// email stay in the table and in later lookups.
        /// </summary>
        public int UserAccountDeleteById(int id)
        {
            string strOleDb = " update [UserAccount] set [Status] = 255  where Id = @Id";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

#endregion

    #region User Role


        /// <summary>
        /// Returns every role ordered by Id ascending, through the batch reader that builds one
        /// UserRole per row.
        /// </summary>
        public ComponentCollection<UserRole> UserRoleSelectAll()
        {
            string strOleDb = " select * from [UserRole] order by Id asc ";


            return base.ExecuteBatchReader<UserRole>(strOleDb);
        }



        /// <summary>
        /// Like the other single-row lookups, it returns whatever ExecuteReader builds from the
        /// query; what comes back when no row matches is decided in the base class.
        /// </summary>
        public UserRole UserRoleSelectById(int id)
        {
            string strOleDb = " select "

                + " * from [UserRole] where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteReader<UserRole>(strOleDb, parameterList);
        }



        public int UserRoleInsert(UserRole value)
        {
            string strOleDb = " Insert Into [UserRole]([Memo],[Name],[Permission])Values(@Memo,@Name,@Permission)  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Memo", OleDbType.VarWChar).Value = value.Memo;
            parameterList.Add("@Name", OleDbType.VarWChar).Value = value.Name;
            parameterList.Add("@Permission", OleDbType.VarWChar).Value = value.Permission;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        public int UserRoleUpdateById(UserRole value)
        {
            string strOleDb = "  Update  [UserRole] set "

                                + "   [Memo] = @Memo , [Name] = @Name , [Permission] = @Permission "

                                + " where Id = @Id   ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Memo", OleDbType.VarWChar).Value = value.Memo;
            parameterList.Add("@Name", OleDbType.VarWChar).Value = value.Name;
            parameterList.Add("@Permission", OleDbType.VarWChar).Value = value.Permission;
            parameterList.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Unlike accounts, roles are removed outright; UserGroup rows that still carry this RoleId
        /// are not touched by this statement.
        /// </summary>
        public int UserRoleDeleteById(int id)
        {
            string strOleDb = " delete from [UserRole]  where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }
#endregion


    #region User Group


        /// <summary>
        /// Sorted by Dedication, then ParentId, then Orders, so groups with the same Dedication
        /// come together and, within them, the children of one parent follow their Orders value.
        /// </summary>
        public ComponentCollection<UserGroup> UserGroupSelectAll()
        {
            string strOleDb = " select * from [UserGroup] order by Dedication asc, ParentId asc, Orders asc ";


            return base.ExecuteBatchReader<UserGroup>(strOleDb);
        }



        public UserGroup UserGroupSelectById(int id)
        {
            string strOleDb = " select "

                + " * from [UserGroup] where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteReader<UserGroup>(strOleDb, parameterList);
        }



        public int UserGroupInsert(UserGroup value)
        {
            string strOleDb = " Insert Into [UserGroup](Dedication,Description,Name,Orders,ParentId,RoleId,Title,TitleImage)Values(@Dedication,@Description,@Name,@Orders,@ParentId,@RoleId,@Title,@TitleImage)  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Dedication", OleDbType.Integer).Value = value.Dedication;
            parameterList.Add("@Description", OleDbType.VarWChar).Value = value.Description;
            parameterList.Add("@Name", OleDbType.VarWChar).Value = value.Name;
            parameterList.Add("@Orders", OleDbType.Integer).Value = value.Orders;
            parameterList.Add("@ParentId", OleDbType.Integer).Value = value.ParentId;
            parameterList.Add("@RoleId", OleDbType.Integer).Value = value.RoleId;
            parameterList.Add("@Title", OleDbType.VarWChar).Value = value.Title;
            parameterList.Add("@TitleImage", OleDbType.VarWChar).Value = value.TitleImage;

            // Id is not supplied; the eight values follow the column order of the insert text.
            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Overwrites all eight columns, ParentId and RoleId included, so moving a group or
        /// changing its role goes through this same call.
        /// </summary>
        public int UserGroupUpdateById(UserGroup value)
        {
            string strOleDb = "  Update  [UserGroup] set "

                                + "   Dedication = @Dedication , Description = @Description , Name = @Name , Orders = @Orders , ParentId = @ParentId , RoleId = @RoleId , Title = @Title , TitleImage = @TitleImage "

                                + " where Id = @Id   ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Dedication", OleDbType.Integer).Value = value.Dedication;
            parameterList.Add("@Description", OleDbType.VarWChar).Value = value.Description;
            parameterList.Add("@Name", OleDbType.VarWChar).Value = value.Name;
            parameterList.Add("@Orders", OleDbType.Integer).Value = value.Orders;
            parameterList.Add("@ParentId", OleDbType.Integer).Value = value.ParentId;
            parameterList.Add("@RoleId", OleDbType.Integer).Value = value.RoleId;
            parameterList.Add("@Title", OleDbType.VarWChar).Value = value.Title;
            parameterList.Add("@TitleImage", OleDbType.VarWChar).Value = value.TitleImage;
            parameterList.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Deletes only the group row; accounts whose GroupId points here and child groups with
        /// this ParentId are left as they are.
        /// </summary>
        public int UserGroupDeleteById(int id)
        {
            string strOleDb = " delete from [UserGroup]  where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }
#endregion


    #region Admin Account


        /// <summary>
        /// Unlike the UserAccount lookup, UserName is bound as VarWChar here.
        /// </summary>
        public AdminAccount AdminAccountSelectByUserName(string userName)
        {
            string strOleDb = " select  * from [AdminAccount] where UserName = @UserName  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@UserName", OleDbType.VarWChar).Value = userName;

            return base.ExecuteReader<AdminAccount>(strOleDb, parameterList);
        }


        public AdminAccount AdminAccountSelectById(int id)
        {
            string strOleDb = " select "

                + " * from [AdminAccount] where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteReader<AdminAccount>(strOleDb, parameterList);
        }



        /// <summary>
        /// TodayLoginErrors is third in both the column list and the parameter list; the two orders
        /// must keep matching because OLE DB binds by position.
        /// </summary>
        public int AdminAccountInsert(AdminAccount value)
        {
            string strOleDb = " Insert Into [AdminAccount](CreateDate,CreateUser,TodayLoginErrors,GroupId,LastIp,LastLoginDate,UserName,UserPass)Values(@CreateDate,@CreateUser,@TodayLoginErrors,@GroupId,@LastIp,@LastLoginDate,@UserName,@UserPass)  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            parameterList.Add("@CreateUser", OleDbType.VarWChar).Value = value.CreateUser;
            parameterList.Add("@TodayLoginErrors", OleDbType.Integer).Value = value.TodayLoginErrors;
            parameterList.Add("@GroupId", OleDbType.Integer).Value = value.GroupId;
            parameterList.Add("@LastIp", OleDbType.VarWChar).Value = value.LastIp;
            parameterList.Add("@LastLoginDate", OleDbType.Date).Value = value.LastLoginDate;
            parameterList.Add("@UserName", OleDbType.VarWChar).Value = value.UserName;
            parameterList.Add("@UserPass", OleDbType.VarWChar).Value = value.UserPass;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// CreateDate and CreateUser are rewritten along with the login fields, so pass the loaded
        /// record to keep its creation details.
        /// </summary>
        public int AdminAccountUpdateById(AdminAccount value)
        {
            string strOleDb = "  Update  [AdminAccount] set "

                                + "   CreateDate = @CreateDate , CreateUser = @CreateUser , TodayLoginErrors = @TodayLoginErrors, GroupId = @GroupId , LastIp = @LastIp , LastLoginDate = @LastLoginDate , UserName = @UserName , UserPass = @UserPass " 

                                + " where Id = @Id   ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            parameterList.Add("@CreateUser", OleDbType.VarWChar).Value = value.CreateUser;
            parameterList.Add("@TodayLoginErrors", OleDbType.Integer).Value = value.TodayLoginErrors;
            parameterList.Add("@GroupId", OleDbType.Integer).Value = value.GroupId;
            parameterList.Add("@LastIp", OleDbType.VarWChar).Value = value.LastIp;
            parameterList.Add("@LastLoginDate", OleDbType.Date).Value = value.LastLoginDate;
            parameterList.Add("@UserName", OleDbType.VarWChar).Value = value.UserName;
            parameterList.Add("@UserPass", OleDbType.VarWChar).Value = value.UserPass;
            parameterList.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Removes the admin row outright, unlike UserAccountDeleteById, which only sets Status.
        /// </summary>
        public int AdminAccountDeleteById(int id)
        {
            string strOleDb = " delete from [AdminAccount]  where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }
#endregion


    #region User Log

        /// <summary>
        /// topN is written into the text with string.Format, for example topN = 10 gives select top
        /// 10 *, while userId goes in as a parameter matched against the EventId column. With no
        /// ORDER BY, this query does not fix which N rows the database returns.
        /// </summary>
        public ComponentCollection<UserLog> UserLogSelectTopNByUserId(int userId, int topN)
        {
            string strOleDb = string.Format(" select top {0} *  from [UserLog] where [EventId]=@UserId ", topN);

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@UserId", OleDbType.Integer).Value = userId;

            // Uses the overload of ExecuteBatchReader that takes parameters, unlike the select-all
            // methods, because userId is bound as @UserId.
            return base.ExecuteBatchReader<UserLog>(strOleDb, parameterList);
        }




        public UserLog UserLogSelectById(int id)
        {
            string strOleDb = " select "

                      + " * from [UserLog] where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteReader<UserLog>(strOleDb, parameterList);
        }



        /// <summary>
        /// EventStyle is bound as Integer here and in the update. Keep the two in step if the
        /// column type changes.
        /// </summary>
        public int UserLogInsert(UserLog value)
        {
            string strOleDb = " Insert Into [UserLog]([CreateDate],[EventId],[EventStyle],[IP],[Memo],[State],[UserName],[UserPass])Values(@CreateDate,@EventId,@EventStyle,@IP,@Memo,@State,@UserName,@UserPass)  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            parameterList.Add("@EventId", OleDbType.Integer).Value = value.EventId;
            parameterList.Add("@EventStyle", OleDbType.Integer).Value = value.EventStyle;
            parameterList.Add("@IP", OleDbType.VarWChar).Value = value.IP;
            parameterList.Add("@Memo", OleDbType.VarWChar).Value = value.Memo;
            parameterList.Add("@State", OleDbType.TinyInt).Value = value.State;
            parameterList.Add("@UserName", OleDbType.VarWChar).Value = value.UserName;
            parameterList.Add("@UserPass", OleDbType.VarWChar).Value = value.UserPass;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Like the other updates, it overwrites every column from the object, including
        /// CreateDate, so changing CreateDate changes the entry's age as UserLogDelete measures it.
        /// </summary>
        public int UserLogUpdateById(UserLog value)
        {
            string strOleDb = "  Update  [UserLog] set "

                                + "   CreateDate = @CreateDate , EventId = @EventId , EventStyle = @EventStyle , IP = @IP , Memo = @Memo , State = @State , UserName = @UserName , UserPass = @UserPass "

                                + " where Id = @Id   ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@CreateDate", OleDbType.Date).Value = value.CreateDate;
            parameterList.Add("@EventId", OleDbType.Integer).Value = value.EventId;
            parameterList.Add("@EventStyle", OleDbType.Integer).Value = value.EventStyle;
            parameterList.Add("@IP", OleDbType.VarWChar).Value = value.IP;
            parameterList.Add("@Memo", OleDbType.VarWChar).Value = value.Memo;
            parameterList.Add("@State", OleDbType.TinyInt).Value = value.State;
            parameterList.Add("@UserName", OleDbType.VarWChar).Value = value.UserName;
            parameterList.Add("@UserPass", OleDbType.VarWChar).Value = value.UserPass;
            parameterList.Add("@Id", OleDbType.Integer).Value = value.Id;
            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Removes one entry by Id whatever its EventStyle; the 1000 threshold applies only in
        /// UserLogDelete.
        /// </summary>
        public int UserLogDeleteById(int id)
        {
            string strOleDb = " delete from [UserLog]  where Id = @Id  ";

            OleParameterList parameterList = new OleParameterList();

            parameterList.Add("@Id", OleDbType.Integer).Value = id;

            return base.ExecuteNonQuery(strOleDb, parameterList);
        }

        /// <summary>
        /// Deletes logs older than the given days whose EventStyle is below 1000; logs with EventStyle
        /// 1000 and above are kept. days is raised to at least 100, so days = 30 deletes entries more
        /// than 100 days old. datediff('d', ...) and now() are Access/Jet SQL.
        /// </summary>
        public int UserLogDelete(int days)
        {
            // Clamping before formatting means no caller can delete entries 100 days old or newer;
            // days = 250 passes unchanged and deletes entries more than 250 days old.
            days = days < 100 ? 100 : days; 
            // days is an int after clamping, so the formatted text can only hold digits.
            string strOleDb = string.Format(" delete from [UserLog] where EventStyle < 1000 and datediff('d',CreateDate,now()) > {0} ",days);

            // No parameters are passed, since the only variable value is already in the SQL text.
            return base.ExecuteNonQuery(strOleDb, null);
        }


#endregion

    }
}
