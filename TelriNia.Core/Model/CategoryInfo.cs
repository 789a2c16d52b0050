/*
 * Abstract model of a category row: each value is a protected field behind a plain get/set
 * property, with no checks in any setter. The fields are protected so a subclass can fill them
 * straight from a data record and read them back when writing XML, as Link does for LinkInfo.
 */
using System;
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    /// <summary>
    /// 类别 CSWCategory 的信息模型
    /// </summary>
    /// <remarks>建议使用Wave Solution Generator工具生成</remarks>
    public abstract class CategoryInfo : DataComponentBase
    {
        #region 类定义
        /// <summary>
        /// Integer fields start at 0 and string fields at null until a subclass or caller sets
        /// them.
        /// </summary>
        protected int channelId;

        public int ChannelId
        {
            get { return channelId; }
            set { channelId = value; }
        }
        protected int childCount;

        public int ChildCount
        {
            get { return childCount; }
            set { childCount = value; }
        }
        /// <summary>
        /// ChildTree and ParentTree are plain strings; nothing here parses or checks their content.
        /// </summary>
        protected string childTree;

        public string ChildTree
        {
            get { return childTree; }
            set { childTree = value; }
        }
        protected int count;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        protected DateTime createDate;

        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }
        protected int depth;

        public int Depth
        {
            get { return depth; }
            set { depth = value; }
        }
        protected int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// LftId and RgtId, like the other numbers, are stored as given; nothing here keeps them
        /// consistent with ParentId, Depth or RootId.
        /// </summary>
        protected int lftId;

        public int LftId
        {
            get { return lftId; }
            set { lftId = value; }
        }
        protected int model;

        public int Model
        {
            get { return model; }
            set { model = value; }
        }
        protected string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        protected int orders;

        public int Orders
        {
            get { return orders; }
            set { orders = value; }
        }
        protected int parentId;

        public int ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        protected string parentTree;

        public string ParentTree
        {
            get { return parentTree; }
            set { parentTree = value; }
        }
        protected int rgtId;

        public int RgtId
        {
            get { return rgtId; }
            set { rgtId = value; }
        }
        protected int rootId;

        public int RootId
        {
            get { return rootId; }
            set { rootId = value; }
        }
        /// <summary>
        /// Stored as a byte, so only values from 0 to 255 fit.
        /// </summary>
        protected byte state;

        public byte State
        {
            get { return state; }
            set { state = value; }
        }
        protected string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        protected int total;

        public int Total
        {
            get { return total; }
            set { total = value; }
        }
        #endregion
    }
}
