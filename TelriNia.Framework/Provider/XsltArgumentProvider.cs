using System;
using System.Xml.Xsl;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Utility;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Supplies the XSLT argument list. The subclass named by ConfigHelper.Core.XsltArgumentProvider
    /// fills args in Init(); the framework then adds the parameter CachePath.
    /// </summary>
    public abstract class XsltArgumentProvider
    {
        protected static XsltArgumentList args;

        private static readonly object sync = new object();
        private static XsltArgumentList arguments;

        protected abstract void Init();

        /// <summary>
        /// The argument list shared by every page and cache transform, built on first use.
        /// </summary>
        internal static XsltArgumentList Arguments
        {
            get
            {
                lock (sync)
                {
                    if (arguments == null)
                    {
                        string typeName = ConfigHelper.Core.XsltArgumentProvider;
                        if (string.IsNullOrEmpty(typeName))
                        {
                            args = new XsltArgumentList();
                        }
                        else
                        {
                            XsltArgumentProvider provider = (XsltArgumentProvider)Activator.CreateInstance(Type.GetType(typeName, true));
                            provider.Init();
                        }
                        args.AddParam("CachePath", string.Empty, new Uri(PathUtility.RootPath + "Cache/").AbsoluteUri);
                        arguments = args;
                    }
                    return arguments;
                }
            }
        }
    }
}
