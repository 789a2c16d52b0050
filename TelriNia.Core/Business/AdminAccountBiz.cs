/*
 * Business rules for administrator accounts: reading an account from an admin form, loading,
 * saving and deleting through AdminAccountDao, logging in with a per-account failure counter,
 * keeping the signed-in admin in session, and building a filtered paged list. WriteToSession and
 * Current share one session slot keyed by appPrefix + "Admin", and Change refuses to run until
 * Login has filled it. Change only fills the entity and saves a UserLog entry, so the caller must
 * still call Save to persist the account. Login saves the account and its log before raising any
 * password or lockout error, so failed attempts are counted even though the call throws.
 */
using System;
using System.Text;
using System.Data.OleDb;

using TelriNia.Framework;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Utility;
using TelriNia.Framework.Component;
using TelriNia.Core.DAO;
using TelriNia.Core.Component;

namespace TelriNia.Core.Business
{
    public static class AdminAccountBiz
    {
        public static void Change(AdminAccount admin)
        {
            // Current stays null until WriteToSession has run in this session, so only a signed-in
            // admin can create or edit accounts.
            if (Current == null)
            {
                EXM.Throw(ErrorType.OperateDenied, "请登录管理系统后再进行操作. ", false);
            }

            HttpParamHelper ph = ServerContext.Current.Params;

            // DateTime.Now is passed as the fallback for CreateDate, and its Value is copied onto
            // the entity below without a State check.
            HttpParam<DateTime> createDate = ph.Form["CreateDate"].ToDateTime(DateTime.Now);
            HttpParam<int> groupId = ph.Form["GroupId"].ToInt32(0);
            HttpParam<string> userName = ph.Form["UserName"].ToString(3, 20);
            HttpParam<string> userPass = ph.Form["UserPass"].ToString(string.Empty, 8, 50);
            if (userName.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.OperateDenied, "登录户名必须为3~20位的字母或数字字符串.", false);
            }
            // A new account (Id 0) must come with a password; for an existing account an empty
            // password is allowed and, by the check further down, leaves the stored hash
            // unchanged.
            if ((admin.Id == 0) && string.IsNullOrEmpty(userPass.Value))
            {
                EXM.Throw(ErrorType.OperateDenied, "新增管理员的密码必须为8~40位的字符串", false);
            }
            // GroupId is overwritten only when the form value parsed, so an edit without a valid
            // GroupId keeps the old group.
            if (groupId.State == HttpParamStateType.OK)
            {
                admin.GroupId = groupId.Value;
            }
            admin.UserName = userName.Value;
            if (!string.IsNullOrEmpty(userPass.Value))
            {
                // The password is stored as its CSMD5 hash, the same function Login applies to the
                // typed password before comparing.
                admin.UserPass = Cryptography.CSMD5(userPass.Value);
            }
            admin.CreateDate = createDate.Value;
            // CreateUser and LastIp are set to the acting admin and the request IP on every call,
            // edits included.
            admin.CreateUser = Current.UserName;
            admin.LastIp = ServerContext.Current.IPAddress;

            UserLog log = UserLogBiz.Create();
            log.UserName = Current.UserName;
            log.UserPass = "N/A";
            // EventId is the edited account's Id; for a new account it is still 0 because Change
            // does not insert, which selects the second memo below.
            log.EventId = admin.Id;
            log.EventStyle = UserLogStyleType.ManagerChange;
            log.State = UserLogStateType.Success;
            if (log.EventId > 0)
            {
                log.Memo = string.Format("修改管理员 : U:{0} , G:{1}", admin.UserName, admin.GroupId);
            }
            else
            {
                log.Memo = string.Format("增加管理员 : U:{0} , G:{1}", admin.UserName, admin.GroupId);
            }
            // Only the log entry is written here; the account itself is written later by Save.
            UserLogBiz.Save(log);
        }

        public static AdminAccount Load(int id)
        {
            // Load differs from Loadunsafe only in throwing ContentNotFound instead of returning
            // null.
            AdminAccount adminaccount = Loadunsafe(id);
            if (adminaccount == null)
            {
                EXM.Throw(ErrorType.ContentNotFound, true);
            }
            return adminaccount;
        }

        public static AdminAccount Loadunsafe(int id)
        {
            // Ids below 1 return null without a database call.
            if (id < 1)
            {
                return null;
            }
            return AdminAccountDao.SelectById(id);
        }

        public static void Delete(AdminAccount adminaccount)
        {
            AdminAccountDao.DeleteById(adminaccount.Id);
        }

        private static void Delete(int id)
        {
            AdminAccountDao.DeleteById(id);
        }

        public static void Save(AdminAccount adminAccount)
        {
            // Id 0 takes the insert path; any other Id updates the row with that Id.
            if (adminAccount.Id == 0)
            {
                AdminAccountDao.Insert(adminAccount);
            }
            else
            {
                AdminAccountDao.UpdateById(adminAccount);
            }
        }

        public static AdminAccount LoadByUserName(string userName)
        {
            return AdminAccountDao.SelectByUserName(userName);
        }

        public static AdminAccount Login()
        {
            HttpParamHelper ph = ServerContext.Current.Params;

            HttpParam<string> userName = ph.Form["UserName"].ToString(3, 20);
            HttpParam<string> password = ph.Form["Password"].ToString(6, 50);
            HttpParam<string> validCode = ph.Form["verifyCode_adminLogin"].ToString(4, 4);

            // Checks run in this order: name, password and verification code must be present, the
            // code must be valid, and only then is the account looked up in the database.
            if (userName.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.UserNameRequest);
            }

            if (password.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.UserPasswordRequest);
            }
            if (validCode.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.ValidCodeRequest);
            }

            if (!VerifyCode.IsValid(validCode.Value))
            {
                EXM.Throw(ErrorType.ValidCodeError);
            }

            AdminAccount user = LoadByUserName(userName.Value);
            if (user == null)
            {
                EXM.Throw(ErrorType.UserNotExists);
            }

            // A nonzero counter is cleared when the last successful login is more than a day old:
            // with LastLoginDate at 10:00 on one day and a retry at 10:01 the next day,
            // LastLoginDate + 1 day is before now, so counting starts again from 0.
            if (user.TodayLoginErrors > 0)
            {
                if (user.LastLoginDate.AddDays(1) < DateTime.Now)
                {
                    user.TodayLoginErrors = 0;
                }
            }

            bool md5Passed = user.UserPass == Cryptography.CSMD5(password.Value);
            user.LastIp = ServerContext.Current.IPAddress;
            UserLog log = UserLogBiz.Create();
            log.UserName = userName.Value;
            log.UserPass = "N/A";
            log.EventId = user.Id;
            log.EventStyle = UserLogStyleType.ManagerLogin;
            if (!md5Passed)
            {
                log.State = UserLogStateType.Failure;
                log.Memo = "Md5密码校验不符";

                user.TodayLoginErrors++;
            }
            else
            {
                user.LastLoginDate = DateTime.Now;

                log.State = UserLogStateType.Success;
                log.Memo = "Md5密码校验通过,管理员不记录密码";
                // A correct password does not clear a counter already at maxErrors, so a locked
                // account stays locked and the success is logged with a blocked note.
                if (user.TodayLoginErrors >= maxErrors)
                {
                    log.Memo += " ; 尝试的错误登录次数过多,禁止登录";
                }
                else
                {
                    user.TodayLoginErrors = 0;
                }
            }
            // Saved before the checks below so the new counter and LastIp persist even when the
            // call throws.
            Save(user);
            UserLogBiz.Save(log);

            // Lockout is checked before the password result: with maxErrors 5 and a count of 4, a
            // wrong password raises the count to 5 and the caller sees the lockout error, not the
            // password error.
            if (user.TodayLoginErrors >= maxErrors)
            {
                EXM.Throw(ErrorType.AccessDenied, "您的帐号被自动锁定,请联系管理员解决.", false);
            }
            if (!md5Passed)
            {
                EXM.Throw(ErrorType.UserPasswordError);
            }

            // The session is written only after both checks pass, which is what makes Current
            // non-null.
            WriteToSession(user);
            return user;
        }

        /// <summary>
        /// Both values are read once from ConfigHelper.Core when the class is first used.
        /// </summary>
        private static readonly string appPrefix = ConfigHelper.Core.AppPrefix;
        private static readonly int maxErrors = ConfigHelper.Core.MaxLoginErrors;

        public static void WriteToSession(AdminAccount user)
        {
            ServerContext.Current.HttpContext.Session[appPrefix + "Admin"] = user;
        }

        /// <summary>
        /// 当前登录的系统管理员。如果无权限此属性返回 null。
        /// </summary>
        public static AdminAccount Current
        {
            // The as-cast yields null when the slot is empty or holds another type.
            get { return ServerContext.Current.HttpContext.Session[appPrefix + "Admin"] as AdminAccount; }
        }

        public static ComponentCollection<AdminAccount> MadePaging()
        {
            HttpParamHelper ph = ServerContext.Current.Params;
            return SelectPaging(new AdminAccountSearchParam()
            {
                Id = ph.QueryString["Id"].ToId(),
                GroupId = ph.QueryString["GroupId"].ToInt32(0).WithParam(),
                TodayLoginErrors = ph.QueryString["TodayLoginErrors"].ToInt32(0).WithParam(),
                UserName = ph.QueryString["UserName"].ToString().WithParam(),
                CreateUser = ph.QueryString["CreateUser"].ToString().WithParam(),
            });
        }

        private static ComponentCollection<AdminAccount> SelectPaging(AdminAccountSearchParam param)
        {
            // 系统分页参数
            PagingComponent pc = Pagings.AdminAccount;
            // 生成Sql Where检索语句
            StringBuilder whereSb = new StringBuilder(" 1=1 ");
            // The condition starts at " 1=1 " so each filter can be appended as " and ...", and
            // with no filter it matches every row.
            if ((param.CreateUser != null) && param.CreateUser.State == HttpParamStateType.OK)
            {
                whereSb.Append(" and CreateUser = @CreateUser ");
                // OLE DB binds parameters by position, so each OleParams.Add must follow the same
                // order as its placeholder in whereSb; each active filter is also added to
                // pc.UrlParams.
                pc.OleParams.Add("@CreateUser", OleDbType.VarWChar).Value = param.CreateUser.Value;
                pc.UrlParams.Add(param.CreateUser);
            }
            if ((param.UserName != null) && param.UserName.State == HttpParamStateType.OK)
            {
                whereSb.Append(" and UserName = @UserName ");
                pc.OleParams.Add("@UserName", OleDbType.VarWChar).Value = param.UserName.Value;
                pc.UrlParams.Add(param.UserName);
            }
            // The two numeric filters apply only for values above 0, so 0, the ToInt32 fallback in
            // MadePaging, means no filter.
            if (param.TodayLoginErrors.Value > 0)
            {
                whereSb.Append(" and TodayLoginErrors = @TodayLoginErrors ");
                pc.OleParams.Add("@TodayLoginErrors", OleDbType.Integer).Value = param.TodayLoginErrors.Value;
                pc.UrlParams.Add(param.TodayLoginErrors);
            }
            if (param.GroupId.Value > 0)
            {
                whereSb.Append(" and GroupId = @GroupId ");
                pc.OleParams.Add("@GroupId", OleDbType.Integer).Value = param.GroupId.Value;
                pc.UrlParams.Add(param.GroupId);
            }
            pc.Condition = whereSb.ToString();

            // 检索数据库
            return AdminAccountDao.PagingWithCompact(pc);
        }
    }
}
