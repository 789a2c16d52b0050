/*
 * Handles user log persistence: loading by id, listing a user's latest entries, inserting new
 * entries stamped with the current time and request IP, purging, and building a filtered paged
 * query. MadePaging reads the query string into a UserLogSearchParam. SelectPaging then turns each
 * value whose State is OK into an SQL condition, an OleDb parameter and a URL parameter on the
 * Pagings.UserLog component, and hands that component to the DAO.
 */
using System;
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Business
{
    public static class UserLogBiz
    {
        /// <summary>
        /// Throws through EXM.Throw when no row is found, and also for any id below 1, because
        /// Loadunsafe returns null for those.
        /// </summary>
        public static UserLog Load(int id)
		{
            UserLog log = Loadunsafe(id);
            if (log == null)
                EXM.Throw(ErrorType.ParameterNotSpecified, true);
            return log;
        }
        public static UserLog Loadunsafe(int id)
		{
            // Ids below 1 never reach the database and yield null.
            if (id < 1)
                return null;
            return UserLogDao.SelectById(id);
        }
        public static ComponentCollection<UserLog> LoadByUserId(int userId)
		{
            // The result is capped at 10 entries.
            return UserLogDao.SelectTopNByUserId(userId, 10);
        }
        public static void Save(UserLog log)
		{
            // Only logs with Id 0 are inserted; a log with any other Id is silently ignored, so
            // existing entries are never updated here.
            if (log.Id == 0)
                UserLogDao.Insert(log);
        }
        public static void SaveLog(string userName, string userPass, int eventId, UserLogStyleType eventStyle, UserLogStateType state, string memo)
        {
            // Create stamps CreateDate and IP first, and the caller's values fill the rest.
            UserLog log = Create();
            log.UserName = userName;
            log.UserPass = userPass;
            log.EventId = eventId;
            log.EventStyle = eventStyle;
            log.State = state;
            log.Memo = memo;
            Save(log);
        }
        public static void Delete(int days)
		{
            UserLogDao.Delete(days);
        }
        public static UserLog Create()
		{
            return new UserLog { CreateDate = System.DateTime.Now, IP = ServerContext.Current.IPAddress };
        }
        public static ComponentCollection<UserLog> MadePaging()
		{
            HttpParamHelper param = ServerContext.Current.Params;
            return SelectPaging(new UserLogSearchParam {
                EventId = param.QueryString["EventId"].ToInt32().WithParam(),
                EventStyle = param.QueryString["EventStyle"].ToEnum<UserLogStyleType>().WithParam(),
                State = param.QueryString["State"].ToEnum<UserLogStateType>().WithParam(),
                UserName = param.QueryString["UserName"].ToString().WithParam()
            });
        }
        private static ComponentCollection<UserLog> SelectPaging(UserLogSearchParam param)
        {
            PagingComponent paging = Pagings.UserLog;
            // " 1=1 " lets every filter below start with "and" whichever of them apply; with no
            // filters the condition matches all rows.
            System.Text.StringBuilder condition = new System.Text.StringBuilder(" 1=1 ");
            if (param.UserName != null && param.UserName.State == HttpParamStateType.OK)
            {
                condition.Append(" and UserName = @UserName ");
                // OleDb binds parameters by position, not by name, so each Append and its
                // OleParams.Add must stay paired and in the same order.
                paging.OleParams.Add("@UserName", System.Data.OleDb.OleDbType.VarWChar).Value = param.UserName.Value;
                paging.UrlParams.Add(param.UserName);
            }
            if (param.EventStyle != null && param.EventStyle.State == HttpParamStateType.OK)
            {
                condition.Append(" and EventStyle = @EventStyle ");
                paging.OleParams.Add("@EventStyle", System.Data.OleDb.OleDbType.Integer).Value = param.EventStyle.Value;
                paging.UrlParams.Add(param.EventStyle);
            }
            if (param.State != null && param.State.State == HttpParamStateType.OK)
            {
                condition.Append(" and [State] = @State ");
                paging.OleParams.Add("@State", System.Data.OleDb.OleDbType.Integer).Value = param.State.Value;
                paging.UrlParams.Add(param.State);
            }
            if (param.EventId.State == HttpParamStateType.OK)
            {
                condition.Append(" and EventId = @EventId ");
                paging.OleParams.Add("@EventId", System.Data.OleDb.OleDbType.Integer).Value = param.EventId.Value;
                paging.UrlParams.Add(param.EventId);
            }
            paging.Condition = condition.ToString();
            return UserLogDao.PagingWithCompact(paging);
        }
    }
}
