/*
 * Holds blog category values in protected fields behind plain get/set properties, with no checks.
 * The class is abstract and partial, so a concrete subclass supplies the rest and can set the
 * fields directly, as UserAccount does for UserAccountInfo.
 */
using System;
using TelriNia.Core.Component;
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    /// <summary>
    /// 说明:全局类别类定制,属性成员类
    /// </summary>
    public abstract partial class CategoryBlogInfo : DataComponentBase
    {
        protected Int32 blogs;
        protected String icon;
        protected Int32 id;
        protected String intro;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        protected Boolean isHide;
        protected String name;
        protected Int32 orders;
        protected String url;

        /// <summary>
        /// Blogs 属性
        /// </summary>
        public Int32 Blogs
        {
            get { return blogs; }
            set { blogs = value; }
        }

        /// <summary>
        /// Icon 属性
        /// </summary>
        public String Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        /// <summary>
        /// Id 属性
        /// </summary>
        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Intro 属性
        /// </summary>
        public String Intro
        {
            get { return intro; }
            set { intro = value; }
        }

        /// <summary>
        /// IsHide 属性
        /// </summary>
        public Boolean IsHide
        {
            get { return isHide; }
            set { isHide = value; }
        }

        /// <summary>
        /// Name 属性
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Orders 属性
        /// </summary>
        public Int32 Orders
        {
            get { return orders; }
            set { orders = value; }
        }

        /// <summary>
        /// Url 属性
        /// </summary>
        public String Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
