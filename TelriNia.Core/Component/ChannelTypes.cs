/*
 * Declares the channel model, status and style enums plus the channel search filter struct.
 * ChannelModelType values are spaced by tens with irregular steps, such as Shop at 88, so any
 * stored number must match these exact values.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 渠道模型类型
    /// </summary>
    public enum ChannelModelType : int
    {
        System = 10,

        User = 20,

        Blog = 30,

        Article = 40,

        Download = 50,

        Video = 60,

        Book = 70,

        Shop = 88,

        Bbs = 90,

        /// <summary>
        /// Plus, GuestBook and Contact sit apart from the others, at 10000, 10001 and 10002.
        /// </summary>
        Plus = 10000,

        GuestBook = 10001,

        Contact = 10002
    }

    /// <summary>
    /// 渠道查询组件
    /// </summary>
    public struct ChannelSearchParam
    {
        public HttpParam<DateTime> CreateDate;

        public HttpParam<int> Id;
        public HttpParam<string> Name;

        /// <summary>
        /// Status is a raw byte filter rather than ChannelStatusType, although that enum is also
        /// byte-based.
        /// </summary>
        public HttpParam<byte> Status;

        public HttpParam<string> Title;
    }

    /// <summary>
    /// 渠道状态类型
    /// </summary>
    public enum ChannelStatusType : byte
    {
        Locked = 0,

        Default = 1,

        System = 2,

        Abroad = 3
    }

    /// <summary>
    /// 渠道样式类型
    /// </summary>
    public enum ChannelStyleType : byte
    {
        None = 0,

        LayerOne = 1,

        LayerTwo = 2,

        LayerThree = 3,

        LayerFour = 4,

        LayerFive = 5
    }
}
