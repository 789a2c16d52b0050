/*
 * Byte-based user status: Default is 0, Locked is 1, and Deleted is the highest byte value, 255.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 用户状态类型
    /// </summary>
    public enum UserStatusType : byte
    {
        Default = 0x0,

        Locked = 0x1,

        Deleted = 0xFF
    }
}
