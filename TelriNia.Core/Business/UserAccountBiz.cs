/*
 * Manages user accounts by reading form and query-string fields from ServerContext.Current.Params,
 * validating them, copying them onto UserAccount entities and storing those through
 * UserAccountDao. Login compares the CSMD5 hash of the posted password with the stored hash and
 * counts failed attempts per rolling day against MaxLoginErrors. It then writes a UserLog entry
 * and saves the account before any post-lookup error is raised, so counters and logs persist even
 * for rejected attempts. A successful login puts the account in the session under sessionKey,
 * where Current and LoadFromCache find it. A separate pair of encrypted cookies, written by
 * AddSSOCookie and checked by LoadFromCookie, ties the user id to the account's TempTicket and
 * client IP.
 */
using System;
using System.Text.RegularExpressions;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Component;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Business {

    /// <summary>
    /// 系统用户帐户管理业务
    /// </summary>
    public static class UserAccountBiz {

        /// <summary>
        /// 返回当前网站使用者(用户)
        /// <para>
        /// 如果用户未登录，则返回一个 ID=-1，状态为正常，身份为游客的属性的对象
        /// </para>
        /// </summary>
        public static UserAccount Current {
            get {
                // Only the session is consulted here; the SSO cookies are not read.
                UserAccount info = LoadFromCache();
                if (info == null) {
                    // 匿名用户
                    info = UserAccount.Guest;
                    info.GroupId = guestGroupId;
                    string nickname = HttpUtility.GetCookieValue("Nickname");
                    if (!string.IsNullOrEmpty(nickname)) {
                        info.Nickname = nickname;
                    }
                }
                return info;
            }
        }

        /// <summary>
        /// [静态] 会员总数量
        /// </summary>
        public static int Count {
            // Each read queries UserAccountDao.Sum; nothing is cached.
            get { return UserAccountDao.Sum(); }
        }

        /// <summary>
        /// [静态] 按会员ID获取实体
        /// </summary>
        /// <param name="id">会员ID</param>
        public static UserAccount Load(int id) {
            UserAccount info = Loadunsafe(id);
            // Loadunsafe returns null both for ids below 1 and for ids with no row, and either
            // case goes to EXM.Throw with ParameterNotSpecified.
            if (info == null) {
                EXM.Throw(ErrorType.ParameterNotSpecified, true);
            }
            return info;
        }

        /// <summary>
        /// [静态] 按会员ID获取实体
        /// </summary>
        /// <param name="id">会员ID</param>
        public static UserAccount Loadunsafe(int id) {
            // Ids of 0 and below, including the guest's -1, skip the database query.
            if (id < 1) {
                return null;
            }
            return UserAccountDao.SelectById(id);
        }

        /// <summary>
        /// [静态] 删除
        /// </summary>
        /// <param name="useraccount">要删除的会员对象</param>
        public static void Delete(UserAccount useraccount) {
            // Only Id is read, so a null argument raises a NullReferenceException.
            UserAccountDao.DeleteById(useraccount.Id);
        }

        /// <summary>
        /// [静态] 删除
        /// </summary>
        /// <param name="id">要删除的会员ID</param>
        private static void Delete(int id) {
            UserAccountDao.DeleteById(id);
        }

        /// <summary>
        /// [静态] 更改实体信息
        /// </summary>
        public static void Change(TelriNia.Core.Component.UserAccount userAccount) {
            // Validates the posted fields and copies them onto the given entity in memory only;
            // nothing is stored until the caller passes the entity to Save.
            HttpParamHelper hp = ServerContext.Current.Params;
            HttpParam<string> username = hp.Form["UserName"].ToString(2, 32, Valid.AccountValidator);
            HttpParam<string> nickname = hp.Form["Nickname"].ToString(2, 40, Valid.NameValidator);
            HttpParam<string> email = hp.Form["Email"].ToString(null, 6, 200, Valid.EmailValidator);
            HttpParam<string> pass = hp.Form["UserPass"].ToString(null, 6, 56, Valid.PasswordValidator);
            HttpParam<UserGenderType> gender = hp.Form["Sex"].ToEnum<UserGenderType>().GetValueOrDefault(UserGenderType.Secrecy);
            HttpParam<UserStatusType> state = hp.Form["Status"].ToEnum<UserStatusType>().GetValueOrDefault(UserStatusType.Default);
            HttpParam<int> groupId = hp.Form["GroupId"].ToInt32(registerGroupId);
            HttpParam<int> logins = hp.Form["Logins"].ToInt32(0);
            HttpParam<int> todayLoginErrors = hp.Form["TodayLoginErrors"].ToInt32(0);

            if (username.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserNameRequest);
            }
            if (nickname.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserNickRequest);
            }
            if (email.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserEmailRequest);
            }
            // Uniqueness is tested only when the value changed, so the account's own name and
            // email do not count as clashes. Because Exists also runs IsRegFiltered on the user
            // name, a new name matching the filter gets the same duplicate message.
            if (username.Value != userAccount.UserName) { if (Exists(username.Value, null, null)) { EXM.Throw(ErrorType.OperateDenied, "存在相同的用户登录名,请重新修改后再提交.", false); } }
            if (email.Value != userAccount.Email) { if (Exists(null, null, email.Value)) { EXM.Throw(ErrorType.OperateDenied, "存在相同的邮件地址,请重新修改后再提交.", false); } }

            if (username.Value != userAccount.UserName) {
                userAccount.UserName = username.Value;
            }
            if (nickname.Value != userAccount.Nickname) {
                userAccount.Nickname = nickname.Value;
            }
            if (email.Value != userAccount.Email) {
                userAccount.Email = email.Value;
            }
            // An empty or invalid password field leaves the stored hash and ticket untouched. A
            // new password also rotates TempTicket, and because LoadFromCookie compares against
            // TempTicket, every SSO cookie pair issued earlier stops matching.
            if (pass.State == HttpParamStateType.OK) {
                userAccount.TempTicket = NewTicket(userAccount.Id);
                userAccount.UserPass = Cryptography.CSMD5(pass.Value);
            }
            userAccount.Sex = gender.Value;
            userAccount.Status = state.Value;
            userAccount.GroupId = groupId.Value;
            userAccount.Logins = logins.Value;
            userAccount.TodayLoginErrors = todayLoginErrors.Value;
        }

        /// <summary>
        /// [静态] 保存会员实体
        /// </summary>
        /// <param name="userAccount">将要保存的会员实体</param>
        public static void Save(UserAccount userAccount) {
            // An Id of 0 marks a new record for insert; any other Id updates the existing row.
            if (userAccount.Id == 0) {
                UserAccountDao.Insert(userAccount);
            } else {
                UserAccountDao.UpdateById(userAccount);
            }
        }

        /// <summary>
        /// [静态] 用户注册
        /// </summary>
        /// <param name="user">用户注册数据实体</param>
        public static void Register(UserAccount user) {
            // Fills the given entity from the form but does not store it; the caller must call
            // Save after this returns without error.
            HttpParamHelper hp = ServerContext.Current.Params;
            HttpParam<string> username = hp.Form["UserName"].ToString(3, 32, Valid.AccountValidator);
            HttpParam<string> nickname = hp.Form["Nickname"].ToString(2, 40, Valid.NameValidator);
            HttpParam<string> email = hp.Form["Email"].ToString(null, 6, 200, Valid.EmailValidator);
            HttpParam<string> pass = hp.Form["Password"].ToString(null, 6, 56, Valid.PasswordValidator);
            HttpParam<string> repass = hp.Form["RePassword"].ToString(6, 56);
            HttpParam<UserGenderType> gender = hp.Form["Sex"].ToEnum<UserGenderType>().GetValueOrDefault(UserGenderType.Secrecy);

            if (username.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserNameRequest);
            }
            if (nickname.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserNickRequest);
            }
            if (email.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserEmailRequest);
            }
            if (pass.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserPasswordRequest);
            }
            if (repass.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserRePasswordRequest);
            }
            // The two passwords are compared as exact strings, so a difference in case fails.
            if (repass.Value != pass.Value) {
                EXM.Throw(ErrorType.UserRePasswordError);
            }

            // 是否需要验证码
            if (SettingBiz.Config.IsRegValidate) {
                // The code must be exactly 4 characters before VerifyCode.IsValid is asked.
                HttpParam<string> validCode = hp.Form["ValidCode"].ToString(4, 4);
                if (validCode.State != HttpParamStateType.OK) {
                    EXM.Throw(ErrorType.ValidCodeRequest);
                }
                if (!VerifyCode.IsValid(validCode.Value)) {
                    EXM.Throw(ErrorType.ValidCodeError);
                }
            }

            // 检查唯一性
            user.Nickname = nickname.Value;
            user.UserName = username.Value;
            // The ticket is keyed by the user name here, whereas Change and Login key it by Id.
            user.TempTicket = NewTicket(user.UserName);
            user.UserPass = Cryptography.CSMD5(pass.Value);
            user.Email = email.Value;
            user.Sex = gender.Value;
            user.GroupId = registerGroupId;
            user.LastLoginIp = ServerContext.Current.IPAddress;
            user.LastLoginTime = DateTime.Now;
            user.Logins = 0;
            // RegIp and LastLoginIp both hold the current request's IP.
            user.RegIp = user.LastLoginIp;
            user.RegTime = DateTime.Now;
            user.Status = UserStatusType.Default;
            user.TodayLoginErrors = 0;

            // Uniqueness is checked last, after the entity has already been filled, so the object
            // passed in is modified even when registration is refused. Blocked words in the user
            // name or nickname also count as existing.
            if (Exists(user.UserName, user.Nickname, user.Email)) {
                EXM.Throw(ErrorType.UserExists);
            }
        }

        /// <summary>
        /// [静态] 用户登录
        /// </summary>
        public static UserAccount Login() {
            HttpParamHelper hp = ServerContext.Current.Params;
            HttpParam<string> username = hp.Form["UserName"].ToString(3, 32);
            HttpParam<string> password = hp.Form["Password"].ToString(6, 56);

            // 参数条件判断
            if (username.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserNameRequest);
            }
            if (password.State != HttpParamStateType.OK) {
                EXM.Throw(ErrorType.UserPasswordRequest);
            }
            // 是否需要验证码
            if (SettingBiz.Config.IsLoginValidate) {
                HttpParam<string> validCode = hp.Form["verifyCode_login"].ToString(4, 4);
                if (validCode.State != HttpParamStateType.OK) {
                    EXM.Throw(ErrorType.ValidCodeRequest);
                }
                if (!VerifyCode.IsValid(validCode.Value)) {
                    EXM.Throw(ErrorType.ValidCodeError);
                }
            }

            // The account is looked up by user name alone; the password is checked against the
            // hash afterwards.
            UserAccount model = UserAccountDao.SelectByUserName(username.Value);
            if (model == null) {
                EXM.Throw(ErrorType.UserNotExists);
            }

            bool validPass = (model.UserPass == Cryptography.CSMD5(password.Value));
            if (model.TodayLoginErrors > 0) { // 是否密码尝试错误使用者
                // The counter resets only when the last attempt is more than 24 hours old, not at
                // midnight. LastLoginTime is updated on every attempt, failed ones included, so
                // three errors at 09:00 are still kept at 08:59 the next day and cleared at 09:01.
                if (model.LastLoginTime.AddDays(1) < DateTime.Now) { // 是否今天
                    model.TodayLoginErrors = 0;	// Login Error Clear
                }
            }
            // Logins, the IP and the time are updated for every attempt, whether or not the
            // password matched.
            model.Logins += 1;
            model.LastLoginIp = ServerContext.Current.IPAddress;
            model.LastLoginTime = DateTime.Now;

            // 日志
            UserLog log = UserLogBiz.Create();
            log.UserName = username.Value;
            // The log never stores the password; EventId links the entry to the account.
            log.UserPass = string.Empty;
            log.EventId = model.Id;
            log.EventStyle = UserLogStyleType.Login;
            if (!validPass) {
                log.State = UserLogStateType.Failure;
                log.Memo = "Md5密码校验不符";
                model.TodayLoginErrors += 1;
            } else {
                log.State = UserLogStateType.Success;
                log.Memo = "Md5密码校验通过";
                if (model.Status != UserStatusType.Default) {
                    log.Memo += " , 用户状态不正常";
                }
                // A correct password clears the counter only while it is below the limit. With
                // maxErrors 5, four errors followed by a success reset to 0, but an account
                // already at 5 stays at 5 and is refused by the lock check below.
                if (model.TodayLoginErrors < maxErrors) {
                    model.TodayLoginErrors = 0;
                }
            }

            // A fresh ticket is issued on every attempt and saved, so any SSO cookie pair issued
            // before this attempt no longer matches in LoadFromCookie.
            model.TempTicket = NewTicket(model.Id);
            // Saving and logging happen before the checks below so that the counters and the log
            // entry persist even when the login is then refused.
            Save(model);
            UserLogBiz.Save(log);

            // The lock check comes first, so a failure that brings the counter up to the limit,
            // for example from 4 to 5 with a maximum of 5, reports the lock rather than a wrong
            // password.
            if (model.TodayLoginErrors >= maxErrors) {
                EXM.Throw(ErrorType.AccessDenied, "您的帐号被自动锁定,请联系管理员解决.", false);
            }
            if (validPass && model.Status != UserStatusType.Default) {
                EXM.Throw(ErrorType.UserStatusAbnormal);
            }
            if (!validPass) {
                //认证不通过扔出错误  
                EXM.Throw(ErrorType.UserPasswordError);
            }
            // The session is written only after every check has passed.
            WriteToSession(model);
            return model;
        }

        /// <summary>
        /// [静态] New client ticket: the MD5 of the time, the key and the app prefix
        /// </summary>
        private static string NewTicket(object key) {
            return Cryptography.CSMD5(string.Format("{0}-{1}-{2}", DateTime.Now, key, appPrefix));
        }

        /// <summary>
        /// [静态] 登录成功，session赋值
        /// </summary>
        /// <param name="user">登录账号</param>
        public static void WriteToSession(UserAccount user) {
            // Current and LoadFromCache read this entry back; Logout removes it.
            ServerContext.Current.HttpContext.Session[sessionKey] = user;
        }

        /// <summary>
        /// [静态] 退出
        /// </summary>
        public static void Logout() {
            ServerContext.Current.HttpContext.Session.Remove(sessionKey);
        }

        /// <summary>
        /// [静态] Get User from Session
        /// </summary>
        /// <returns></returns>
        public static UserAccount LoadFromCache() {
            return LoadFromSession();
        }

        /// <summary>
        /// [静态] Session登录
        /// </summary>
        /// <returns></returns>
        public static UserAccount LoadFromSession() {
            // Anything stored under the key that is not a UserAccount also yields null.
            return (
                ServerContext.Current.HttpContext.Session[sessionKey] == null
                ? null
                : ServerContext.Current.HttpContext.Session[sessionKey] as UserAccount

            );
        }

        /// <summary>
        /// [静态] Cookie登录
        /// </summary>
        /// <returns></returns>
        public static UserAccount LoadFromCookie() {
            HttpParamHelper ph = ServerContext.Current.Params;
            HttpParamHelper.HttpCookieParam idCookie = ph.Cookies[cookiePrefix + "Id"];
            HttpParamHelper.HttpCookieParam authCookie = ph.Cookies[cookiePrefix + "Auth"];
            // Both the Id and the Auth cookie must be present.
            if (!idCookie.HasValue || !authCookie.HasValue) {
                return null;
            }

            int userid;
            string auth;
            // A value that fails to decrypt or an id that is not an integer ends in the catch and
            // returns null instead of an exception.
            try {
                userid = int.Parse(SSO.Decrypt(idCookie.Value.ToString().Value));
                auth = SSO.Decrypt(authCookie.Value.ToString().Value);
            } catch {
                return null;
            }

            UserAccount entity = Loadunsafe(userid);
            if (entity == null || (entity.Id + entity.TempTicket + ServerContext.Current.IPAddress) != auth) {
                return null;
            }
            return entity;
        }

        /// <summary>
        /// [静态] 添加SSO Cookie
        /// </summary>
        /// <param name="user"></param>
        /// <param name="expires"></param>
        public static void AddSSOCookie(UserAccount user, DateTime expires) {
            // The current request's IP is bound into the cookie, so LoadFromCookie only accepts it
            // from that same IP.
            AddSSOCookie(user.Id, user.TempTicket, ServerContext.Current.IPAddress, expires);
        }

        /// <summary>
        /// [静态] 添加SSO Cookie
        /// </summary>
        /// <param name="userid">identifier</param>
        /// <param name="salt">Ticket</param>
        /// <param name="ip">IP Address</param>
        /// <param name="expires"></param>
        public static void AddSSOCookie(int userid, string salt, string ip, DateTime expires) {
            System.Web.HttpContext context = ServerContext.Current.HttpContext;

            System.Web.HttpCookie idCookie = context.Request.Cookies.Get(cookiePrefix + "Id");
            System.Web.HttpCookie authCookie = context.Request.Cookies.Get(cookiePrefix + "Auth");

            // The request's cookie object is reused when one exists; either way the value is
            // replaced, and both cookies get the same expiry and the configured site domain before
            // they go into the response.
            if (idCookie == null) {
                idCookie = new System.Web.HttpCookie(cookiePrefix + "Id", SSO.Encrypt(userid.ToString()));
            } else {
                idCookie.Value = SSO.Encrypt(userid.ToString());
            }
            idCookie.Expires = expires;
            idCookie.Domain = siteDomain;
            context.Response.Cookies.Add(idCookie);

            // The Auth value uses the same layout LoadFromCookie rebuilds: the id, salt and IP
            // joined as plain text and then encrypted.
            string auth = userid + salt + ip;
            if (authCookie == null) {
                authCookie = new System.Web.HttpCookie(cookiePrefix + "Auth", SSO.Encrypt(auth));
            } else {
                authCookie.Value = SSO.Encrypt(auth);
            }
            authCookie.Expires = expires;
            authCookie.Domain = siteDomain;
            context.Response.Cookies.Add(authCookie);
        }

        /// <summary>
        /// [静态] 按用户名查找所在记录
        /// </summary>
        /// <param name="username">用户名</param>
        public static UserAccount LoadByUsername(string username) {
            return UserAccountDao.SelectByUserName(username);
        }

        /// <summary>
        /// [静态] 按用户昵称查找所在记录
        /// </summary>
        /// <param name="nickname">用户昵称</param>
        public static UserAccount LoadByNickname(string nickname) {
            return UserAccountDao.SelectByNickname(nickname);
        }

        /// <summary>
        /// [静态] 按邮箱查找所在记录
        /// </summary>
        /// <param name="email">用户邮箱</param>
        public static UserAccount LoadByEmail(string email) {
            return UserAccountDao.SelectByEmail(email);
        }

        /// <summary>
        /// [静态] 检查是否存在:用户/昵称/邮件
        /// </summary>
        /// <param name="userName">用户名,为空时表示'不检测'</param>
        /// <param name="nickName">昵称,为空时表示'不检测'</param>
        /// <param name="email">邮件,为空时表示'不检测'</param>
        public static bool Exists(string userName, string nickName, string email) {
            // A null argument skips that check, but an empty string is still looked up. The checks
            // stop at the first hit, in the order user name, nickname, email. The blocked-word
            // filter applies to the user name and nickname, not to the email.
            bool exists = false;
            if (userName != null) {
                exists = UserAccountDao.SelectByUserName(userName) != null || IsRegFiltered(userName);
            }
            if (!exists && nickName != null) {
                exists = UserAccountDao.SelectByNickname(nickName) != null || IsRegFiltered(nickName);
            }
            if (!exists && email != null) {
                exists = UserAccountDao.SelectByEmail(email) != null;
            }
            return exists;
        }

        /// <summary>
        /// [静态] 判断用户名、昵称中是否存在屏蔽词
        /// </summary>
        public static bool IsRegFiltered(string key) {
            // The RegFilter setting is used as a regular expression, not a literal list, so a
            // setting of foo|bar blocks any key that contains foo or bar anywhere, in any case.
            // Regex special characters in the setting are interpreted.
            string strRegFilter = string.Format("({0})", SettingBiz.Config.RegFilter);
            Regex rgx = new Regex(strRegFilter, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return rgx.IsMatch(key);
        }

        /// <summary>
        /// [静态] 生成精简分页数据集
        /// </summary>
        public static ComponentCollection<UserAccount> MadePaging() {
            HttpParamHelper ph = ServerContext.Current.Params;
            // Every filter is parsed even when its field is absent; SelectPaging uses only those
            // whose State is OK.
            UserAccountSearchParam param = new UserAccountSearchParam() {
                Id = ph.QueryString["Id"].ToId().WithParam(),
                GroupId = ph.QueryString["GroupId"].ToId().WithParam(),
                UserName = ph.QueryString["UserName"].ToString().WithParam(),
                Email = ph.QueryString["Email"].ToString().WithParam(),
                Nickname = ph.QueryString["Nickname"].ToString().WithParam(),
                Logins = ph.QueryString["Logins"].ToInt32().WithParam(),
                TodayLoginErrors = ph.QueryString["TodayLoginErrors"].ToInt32().WithParam(),
                Sex = ph.QueryString["Sex"].ToEnum<UserGenderType>().WithParam(),
                Status = ph.QueryString["Status"].ToEnum<UserStatusType>().WithParam(),
                RegTime = ph.QueryString["RegTime"].ToDateTime().WithParam(),
                LastLoginTime = ph.QueryString["LastLoginTime"].ToDateTime().WithParam(),
            };
            return SelectPaging(param);
        }

        /// <summary>
        /// [静态] 生成精确分页数据集
        /// </summary>
        private static ComponentCollection<UserAccount> SelectPaging(UserAccountSearchParam param) {
            PagingComponent paging = Pagings.UserAccount;

            // Rows with Status 255 are always excluded, and each filter appends one AND term to
            // this base condition.
            System.Text.StringBuilder whereClause = new System.Text.StringBuilder(" Status <> 255 ");
            if (param.Id != null && param.Id.State == HttpParamStateType.OK) {
                whereClause.Append(" and Id = @Id ");
                // OleDb binds parameters by position, not name, so each Append is followed at once
                // by its Add to keep the placeholder and parameter order the same.
                paging.OleParams.Add("@Id", System.Data.OleDb.OleDbType.Integer).Value = param.Id.Value;
                // The filter is also added to UrlParams.
                paging.UrlParams.Add(param.Id);
            }
            if (param.GroupId != null && param.GroupId.State == HttpParamStateType.OK) {
                whereClause.Append(" and GroupId = @GroupId ");
                paging.OleParams.Add("@GroupId", System.Data.OleDb.OleDbType.Integer).Value = param.GroupId.Value;
                paging.UrlParams.Add(param.GroupId);
            }
            if (param.UserName != null && param.UserName.State == HttpParamStateType.OK) {
                whereClause.Append(" and UserName = @UserName ");
                paging.OleParams.Add("@UserName", System.Data.OleDb.OleDbType.VarWChar).Value = param.UserName.Value;
                paging.UrlParams.Add(param.UserName);
            }
            if (param.Email != null && param.Email.State == HttpParamStateType.OK) {
                whereClause.Append(" and Email = @Email ");
                paging.OleParams.Add("@Email", System.Data.OleDb.OleDbType.VarWChar).Value = param.Email.Value;
                paging.UrlParams.Add(param.Email);
            }
            if (param.Nickname != null && param.Nickname.State == HttpParamStateType.OK) {
                whereClause.Append(" and Nickname = @Nickname ");
                paging.OleParams.Add("@Nickname", System.Data.OleDb.OleDbType.VarWChar).Value = param.Nickname.Value;
                paging.UrlParams.Add(param.Nickname);
            }
            if (param.Logins != null && param.Logins.State == HttpParamStateType.OK) {
                // Logins and TodayLoginErrors filter with greater-than, so a value of 3 matches 4
                // and above.
                whereClause.Append(" and Logins > @Logins ");
                paging.OleParams.Add("@Logins", System.Data.OleDb.OleDbType.Integer).Value = param.Logins.Value;
                paging.UrlParams.Add(param.Logins);
            }
            if (param.TodayLoginErrors != null && param.TodayLoginErrors.State == HttpParamStateType.OK) {
                whereClause.Append(" and TodayLoginErrors > @TodayLoginErrors ");
                paging.OleParams.Add("@TodayLoginErrors", System.Data.OleDb.OleDbType.Integer).Value = param.TodayLoginErrors.Value;
                paging.UrlParams.Add(param.TodayLoginErrors);
            }
            if (param.Sex != null && param.Sex.State == HttpParamStateType.OK) {
                whereClause.Append(" and Sex = @Sex ");
                paging.OleParams.Add("@Sex", System.Data.OleDb.OleDbType.Integer).Value = param.Sex.Value;
                paging.UrlParams.Add(param.Sex);
            }
            if (param.Status != null && param.Status.State == HttpParamStateType.OK) {
                whereClause.Append(" and Status = @Status ");
                paging.OleParams.Add("@Status", System.Data.OleDb.OleDbType.Integer).Value = param.Status.Value;
                paging.UrlParams.Add(param.Status);
            }
            if (param.RegTime != null && param.RegTime.State == HttpParamStateType.OK) {
                // In Access SQL datediff('d', a, b) is b minus a in days, so a query value of day
                // D matches rows registered on day D minus 1; LastLoginTime below works the same
                // way.
                whereClause.Append(" and datediff('d',RegTime,@RegTime) = 1 ");
                paging.OleParams.Add("@RegTime", System.Data.OleDb.OleDbType.Date).Value = param.RegTime.Value;
                paging.UrlParams.Add(param.RegTime);
            }
            if (param.LastLoginTime != null && param.LastLoginTime.State == HttpParamStateType.OK) {
                whereClause.Append(" and datediff('d',LastLoginTime,@LastLoginTime) = 1 ");
                paging.OleParams.Add("@LastLoginTime", System.Data.OleDb.OleDbType.Date).Value = param.LastLoginTime.Value;
                paging.UrlParams.Add(param.LastLoginTime);
            }

            // The condition is set only after all terms are appended, and the same paging object
            // carries it and the parameters to the DAO.
            paging.Condition = whereClause.ToString();
            return UserAccountDao.PagingWithCompact(paging);
        }

        #region 缓存变量
        /// <summary>
        /// [缓存变量] AppPrefix
        /// </summary>
        private static readonly string appPrefix = ConfigHelper.Core.AppPrefix;

        /// <summary>
        /// [缓存变量] CookiePrefix
        /// </summary>
        private static readonly string cookiePrefix = ConfigHelper.Core.CookiePrefix;

        /// <summary>
        /// [缓存变量] MaxLoginErrors
        /// </summary>
        private static readonly int maxErrors = ConfigHelper.Core.MaxLoginErrors;

        /// <summary>
        /// [缓存变量] SiteDomain
        /// </summary>
        private static readonly string siteDomain = ConfigHelper.Core.SiteDomain;

        /// <summary>
        /// [缓存变量] RegisterGroupId
        /// </summary>
        private static readonly int registerGroupId = ConfigHelper.Core.RegisterGroupId;

        /// <summary>
        /// [缓存变量] GuestGroupId
        /// </summary>
        private static readonly int guestGroupId = ConfigHelper.Core.GuestGroupId;

        /// <summary>
        /// [缓存变量] Session Key
        /// </summary>
        private static readonly string sessionKey = (ConfigHelper.Core.AppPrefix + "MyInfo");
        #endregion
    }
}
