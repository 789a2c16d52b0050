/*
 * Declares the user log filter struct and two enums: a byte-based log outcome and an int-based
 * event kind. Event codes do not follow declaration order: 0 to 4 cover everyday events, and
 * register, manager change and database events use the 10000 range.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 用户操作日志搜索参数组件
    /// </summary>
    public struct UserLogSearchParam
    {
        public HttpParam<int> EventId;
        public HttpParam<UserLogStyleType> EventStyle;
        public HttpParam<UserLogStateType> State;
        public HttpParam<string> UserName;
    }

    /// <summary>
    /// 用户日志状态
    /// </summary>
    public enum UserLogStateType : byte
    {
        /// <summary>
        /// Failure is 0, so an unset state value reads as Failure, not Unknown.
        /// </summary>
        Failure = 0,

        Success = 1,

        Unknown = 2
    }

    /// <summary>
    /// 用户事件类型
    /// </summary>
    public enum UserLogStyleType : int
    {
        Unknown = 0,

        #region 个人设置

        UpdatePassword = 1,

        #endregion

        #region 用户登陆

        Login = 2,
        ManagerLogin = 3,

        #endregion

        /// <summary>
        /// 注册
        /// </summary>
        Register = 10001,

        /// <summary>
        /// 修改管理员
        /// </summary>
        ManagerChange = 10005,

        #region 系统备份

        DatabaseBackup = 10011,
        DatabaseRestore = 10012,

        #endregion

        #region 用户修改

        /// <summary>
        /// Although declared last, UserChange is 4, so it sits among the low codes.
        /// </summary>
        UserChange = 4

        #endregion
    }
}
