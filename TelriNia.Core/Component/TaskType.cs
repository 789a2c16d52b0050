using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 任务类型
    /// </summary>
    public enum TaskType : int
    {
        //管理首页==============
        /// <summary>
        /// 进入首页
        /// </summary>
        Home = 0
    }
}
