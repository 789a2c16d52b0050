/*
 * Base page for service output. It collects components into the current ServerContext, and Save
 * renders them through the page builder straight to the response stream. Rendering uses the
 * "System.Service" theme.
 */
using TelriNia.Core.Component;
using TelriNia.Core.Security;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Configuration;
using TelriNia.Framework.Provider;
using TelriNia.Framework.UI;

namespace TelriNia.Core.UI
{
    public class ServicePage : MasterPageBase
    {
        private ServerContext _serverContext;

        public ServerContext ServerContext
        {
            get
            {
                // The first access takes the request's shared ServerContext.Current and sets its
                // Theme, so other code using that context sees the change. Later accesses reuse
                // the cached reference.
                if (_serverContext == null)
                {
                    _serverContext = Core.ServerContext.Current;
                    _serverContext.Theme = "System.Service";
                }

                return _serverContext;
            }
        }

        public string StyleSheet
        {
            get { return ServerContext.StyleSheet; }
            set { ServerContext.StyleSheet = value; }
        }

        public ComponentCollection<IComponent> Components { get { return ServerContext.Components; } }


        public override void Save()
        {
            // Execution is added before the transform, so it appears in the output along with any
            // components added earlier.
            Render(Execution);
            PageBuilderProvider.Instance().Transform(ServerContext, Response.OutputStream);
        }


        /// <summary>
        /// Permission is checked for the user held in ServerContext.
        /// </summary>
        public bool HasPermission(UserTaskType task)
        {
            return Authentication.HasPermissionAsBoolen(task, ServerContext.User);
        }

        public void Render(IComponent item)
        {
            Components.Add(item);
        }

        public void Render(params IComponent[] items)
        {
            // Items are added in array order. A call with a single argument binds to
            // Render(IComponent) instead.
            foreach (var item in items)
            {
                Components.Add(item);
            }
        }
    }
}
