/*
 * Declares the user account search filters and the byte-based gender enum. Sex and Status are
 * enum-typed filters, and Status uses UserStatusType.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 用户帐户搜索参数组件
    /// </summary>
    public struct UserAccountSearchParam
    {
        public HttpParam<string> Email;
        public HttpParam<int> GroupId;
        public HttpParam<int> Id;
        public HttpParam<DateTime> LastLoginTime;
        public HttpParam<int> Logins;
        public HttpParam<string> Nickname;
        public HttpParam<DateTime> RegTime;
        public HttpParam<UserGenderType> Sex;
        public HttpParam<UserStatusType> Status;
        public HttpParam<int> TodayLoginErrors;
        public HttpParam<string> UserName;
    }

    /// <summary>
    /// 用户性别类型枚举
    /// </summary>
    public enum UserGenderType : byte
    {
        /// <summary>
        /// Female is 0, so a default UserGenderType value reads as Female, not Secrecy.
        /// </summary>
        Female = 0,
        Male = 1,
        Secrecy = 2
    }
}
