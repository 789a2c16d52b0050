/*
 * Loads, saves and deletes IpAddress records through IpAddressDao, checking ids and nulls before
 * each data call. Load builds on LoadUnsafe and turns a missing record into a ContentNotFound
 * error, while Save picks insert or update from the Id.
 */
using TelriNia.Framework.Component;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Business
{
    public static class IpAddressBiz
    {
        public static void Change(IpAddress ipaddress)
        {
            var param = ServerContext.Current.Params;
            param.Form["City"].ToString();
            param.Form["Country"].ToString();
            param.Form["Ip1"].ToDecimal();
            param.Form["Ip2"].ToDecimal();
        }

        public static IpAddress Load(int id)
        {
            var ipaddress = LoadUnsafe(id);

            // LoadUnsafe gives null both for ids below 1 and for ids with no row, so either case
            // raises ContentNotFound here.
            if (ipaddress == null)
                EXM.Throw(ErrorType.ContentNotFound, true);

            return ipaddress;
        }

        public static IpAddress LoadUnsafe(int id)
        {
            if (id < 1)
                return null;

            return IpAddressDao.SelectById(id);
        }

        public static void Save(IpAddress ipAddress)
        {
            if (ipAddress == null) return;

            // An Id of 0 marks a record not yet stored; any other value, negatives included, goes
            // to UpdateById.
            if (ipAddress.Id == 0)
                IpAddressDao.Insert(ipAddress);
            else
                IpAddressDao.UpdateById(ipAddress);
        }

        public static void Delete(IpAddress ipAddress)
        {
            if (ipAddress == null) return;

            IpAddressDao.DeleteById(ipAddress.Id);
        }
    }
}
