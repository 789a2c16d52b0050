using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 管理类型的任务类型
    /// </summary>
    [System.Flags]
    public enum ManageTaskType : int
    {
        /// <summary>
        /// 进入首页
        /// </summary>
        ManageHome = (1 << 10) + 2,
        /// <summary>
        /// 缓存管理
        /// </summary>
        CacheManage = (1 << 10) + 3,

        /// <summary>
        /// 查看
        /// </summary>
        SettingLoad = 1030,
        /// <summary>
        /// 编辑
        /// </summary>
        SettingEdit = (1 << 10) + 7,
        /// <summary>
        /// 初始化
        /// </summary>
        SettingInit = (1 << 10) + 8,
        /// <summary>
        /// 还原
        /// </summary>
        SettingResotre = (1 << 10) + 9,
        /// <summary>
        /// 备份
        /// </summary>
        SettingBackup = (1 << 10) + 10,
        /// <summary>
        /// 查看角色
        /// </summary>
        UserRoleLoad = (1 << 10) + 17,
        /// <summary>
        /// 编辑角色
        /// </summary>
        UserRoleEdit = (1 << 10) + 18,
        /// <summary>
        /// 删除角色
        /// </summary>
        UserRoleDelete = (1 << 10) + 19,
        /// <summary>
        /// 查看权限
        /// </summary>
        PermissionLoad = (1 << 10) + 20,
        /// <summary>
        /// 编辑权限
        /// </summary>
        PermissionEdit = (1 << 10) + 21,
        /// <summary>
        /// 查看会员组
        /// </summary>
        UserGroupLoad = (1 << 10) + 22,
        /// <summary>
        /// 编辑会员组
        /// </summary>
        UserGroupEdit = (1 << 10) + 23,
        /// <summary>
        /// 删除会员组
        /// </summary>
        UserGroupDelete = (1 << 10) + 24,
        /// <summary>
        /// 查看管理员
        /// </summary>
        ManagerLoad = (1 << 10) + 26,
        /// <summary>
        /// 编辑管理员
        /// </summary>
        ManagerEdit = (1 << 10) + 27,
        /// <summary>
        /// 删除管理员
        /// </summary>
        ManagerDelete = (1 << 10) + 28,
        /// <summary>
        /// 查看会员
        /// </summary>
        UserLoad = (1 << 10) + 36,
        /// <summary>
        /// 编辑会员
        /// </summary>
        UserEdit = (1 << 10) + 37,
        /// <summary>
        /// 删除会员
        /// </summary>
        UserDelete = (1 << 10) + 38,
        /// <summary>
        /// 查看会员日志密码
        /// </summary>
        UserLogPasswordLook = (1 << 10) + 46,
        /// <summary>
        /// 查看会员日志
        /// </summary>
        UserLogLoad = (1 << 10) + 47,
        /// <summary>
        /// 删除会员日志
        /// </summary>
        UserLogDelete = (1 << 10) + 48,
        /// <summary>
        /// 修复
        /// </summary>
        DatabaseFix = (1 << 10) + 30,
        /// <summary>
        /// 查看
        /// </summary>
        DatabaseLoad = (1 << 10) + 31,
        /// <summary>
        /// 备库
        /// </summary>
        DatabaseBackup = (1 << 10) + 32,
        /// <summary>
        /// 还原
        /// </summary>
        DatabaseRestore = (1 << 10) + 33,
        /// <summary>
        /// 下载
        /// </summary>
        DatabaseDownload = (1 << 10) + 34,
        /// <summary>
        /// 删除
        /// </summary>
        DatabaseDelete = (1 << 10) + 35,
        /// <summary>
        /// 查看类别
        /// </summary>
        CategoryLoad = (1 << 10) + 56,
        /// <summary>
        /// 编辑类别
        /// </summary>
        CategroyEdit = (1 << 10) + 57,
        /// <summary>
        /// 删除类别
        /// </summary>
        CategroyDelete = (1 << 10) + 58,
        /// <summary>
        /// 查看链接
        /// </summary>
        LinkLoad = (1 << 10) + 66,
        /// <summary>
        /// 编辑链接
        /// </summary>
        LinkEdit = (1 << 10) + 67,
        /// <summary>
        /// 删除链接
        /// </summary>
        LinkDelete = (1 << 10) + 68,
        /// <summary>
        /// 查看自定义页面
        /// </summary>
        PageLoad = (1 << 10) + 72,
        /// <summary>
        /// 编辑自定义页面
        /// </summary>
        PageEdit = (1 << 10) + 73,
        /// <summary>
        /// 删除自定义页面
        /// </summary>
        PageDelete = (1 << 10) + 74
    } 
}
