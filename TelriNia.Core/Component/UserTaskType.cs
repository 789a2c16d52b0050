using TelriNia.Framework.Component;


namespace TelriNia.Core.Component
{
    /// <summary>
    /// 用户类型的任务类型
    /// </summary>
    [System.Flags]
    public enum UserTaskType : int
    {
        /// <summary>
        /// 管理登录权限
        /// </summary>
        ManageLogin = (1 << 10) + 1,

        #region 用户博客上传文件

        /// <summary>
        /// The value is (8 &lt;&lt; 10) + 1 = 8193. Value &gt;&gt; 10 gives 8, the block shared
        /// with the comment tasks below. It differs from PermissionType.UploadBlogFile ((10
        /// &lt;&lt; 10) + 15 = 10255).
        /// </summary>
        UploadFile = (8 << 10) + 1,

        #endregion

        #region UserComment任务列表

        /// <summary>
        /// 读取博客留言
        /// </summary>
        CommentRead = (8 << 10) + 3,

        /// <summary>
        /// 发表博客留言
        /// </summary>
        CommentPost = (8 << 10) + 4,

        /// <summary>
        /// 编辑博客留言--已登录用户
        /// </summary>
        CommentEdit = (8 << 10) + 5,

        /// <summary>
        /// 编辑博客留言--未登录用户
        /// </summary>
        CommentPrivateEdit = (8 << 10) + 6,

        /// <summary>
        /// 删除博客留言,由过期删除
        /// </summary>
        CommentDelete = (8 << 10) + 7,

        /// <summary>
        /// 删除博客留言,由未登录删除
        /// </summary>
        CommentPrivateDelete = (8 << 10) + 8,

        #endregion

        #region UserBlog任务列表

        /// <summary>
        /// 读取博客草稿
        /// </summary>
        BlogDraftRead = (10 << 10) + 0,

        /// <summary>
        /// 读取公共博客
        /// </summary>
        BlogPublicRead = (10 << 10) + 1,

        /// <summary>
        /// 读取会员博客
        /// </summary>
        BlogMemberRead = (10 << 10) + 2,

        /// <summary>
        /// 读取单位博客
        /// </summary>
        BlogPrivateRead = (10 << 10) + 3,

        /// <summary>
        /// 编辑博客--已登录用户
        /// </summary>
        BlogEdit = (10 << 10) + 11,

        /// <summary>
        /// 编辑博客--未登录用户
        /// </summary>
        BlogPrivateEdit = (10 << 10) + 12,

        /// <summary>
        /// 删除博客,由过期删除
        /// </summary>
        BlogDelete = (10 << 10) + 13,

        /// <summary>
        /// 删除博客,由未登录删除
        /// </summary>
        BlogPrivateDelete = (10 << 10) + 14

        #endregion
    }

    /// <summary>
    /// Values run 0 to 15 without gaps. Default = 0 is default(WebAction), so the next free value
    /// is 16.
    /// </summary>
    public enum WebAction
    {
        Default = 0,
        Initialize = 1,
        Insert = 2,
        Update = 3,
        Delete = 4,
        Edit = 5,
        BatchUpdate = 6,
        View = 7,
        Detail = 8,
        Confirm = 9,
        Export = 10,
        Quit = 11,

        LoadFromDefault = 12,
        Backup = 13,
        Restore = 14,
        UpdateCache = 15
    }

    /// <summary>
    /// Default = 0 is default(WebConfigType). Bakup is spelled as declared, so code that names it
    /// must match.
    /// </summary>
    public enum WebConfigType
    {
        Default = 0,
        Current = 1,
        Bakup = 2
    }
}
