using TelriNia.Core.Component;
namespace TelriNia.Core.Model
{
    /// <summary>
    /// 说明:全局类别类定制,属性成员类
    /// </summary>
    public abstract partial class CategoryBlogInfo
    {
    }
}
