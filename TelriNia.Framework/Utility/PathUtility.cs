using System;
using System.Web;

namespace TelriNia.Framework.Utility
{
    public static class PathUtility
    {
        /// <summary>
        /// Physical root of the application (the site folder when hosted), ending with '/'.
        /// </summary>
        public static string RootPath
        {
            get
            {
                string path = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
                return path.TrimEnd('/', '\\') + "/";
            }
        }
    }
}
