/*
 * Abstract model for an IP record: an id, a city, a country and two decimal values Ip1 and Ip2.
 * They sit in protected fields so a subclass such as IpAddress can fill them directly in Parse.
 * The properties only read and write those fields.
 */
using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    public abstract class IpAddressInfo : DataComponentBase
    {
        #region Fields

        protected int id;
        protected string city;
        protected string country;
        protected decimal ip1;
        protected decimal ip2;

        #endregion

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }


        public string City
        {
            get { return city; }
            set { city = value; }
        }


        public string Country
        {
            get { return country; }
            set { country = value; }
        }


        public decimal Ip1
        {
            get { return ip1; }
            set { ip1 = value; }
        }


        public decimal Ip2
        {
            get { return ip2; }
            set { ip2 = value; }
        }

        #endregion
    }
}
