/*
 * Keeps a running count of open sessions in the shared StatisticBiz.Current.Onlines value.
 * Application start and end set it back to 0. Session start adds 1 and session end subtracts 1,
 * and both of those handlers lock the same Statistic object while they change it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.CSBlog
{
    public class Global : HttpApplication
    {
        private void Application_Start(object sender, EventArgs e)
        {
            StatisticBiz.Current.Onlines = 0;
        }

        private void Application_End(object sender, EventArgs e)
        {
            StatisticBiz.Current.Onlines = 0;
        }

        private void Session_Start(object sender, EventArgs e)
        {
            Statistic statistic = StatisticBiz.Current;
            // Concurrent session events lock on the same object, so their read-modify-write steps
            // on Onlines are applied one at a time.
            lock (statistic)
            {
                statistic.Onlines += 1;
            }
        }

        private void Session_End(object sender, EventArgs e)
        {
            Statistic statistic = StatisticBiz.Current;
            lock (statistic)
            {
                statistic.Onlines -= 1;
            }
        }
    }
}
