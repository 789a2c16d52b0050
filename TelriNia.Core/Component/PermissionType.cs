/*
 * Permission codes are built as (n << 10) + item, so each block starts at a multiple of 1024. The
 * settings and role codes run from 1030 to 1045, and the blog codes from 10240 to 10254; for
 * example, ReadBlogDraft is 10 × 1024 + 0 = 10240.
 */
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 权限类型
    /// </summary>
    public enum PermissionType : int
    {
        LoadSetting = (1 << 10) + 6,
        EditSetting = (1 << 10) + 7,
        BakSetting = (1 << 10) + 8,
        ReLoadSetting = (1 << 10) + 9,
        SaveSettingDefault = (1 << 10) + 10,

        LoadUserRole = (1 << 10) + 17,
        EditUserRole = (1 << 10) + 18,
        DeleteUserRole = (1 << 10) + 19,
        LoadPermission = (1 << 10) + 20,
        EditPermission = (1 << 10) + 21,

        ReadBlogDraft = (10 << 10) + 0,
        ReadBlogPublic = (10 << 10) + 1,
        ReadBlogMember = (10 << 10) + 2,
        ReadBlogPrivate = (10 << 10) + 3,

        EditBlog = (10 << 10) + 11,
        EditBlogPrivate = (10 << 10) + 12,
        DeleteBlog = (10 << 10) + 13,
        DeleteBlogPrivate = (10 << 10) + 14,
        UploadBlogFile = (10 << 10) + 15,
    }
}
