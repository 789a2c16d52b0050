/*
 * Abstract model for site-wide statistics: integer counters, a build version, an id and the time
 * of the last update. Each value sits in a protected field behind a plain property. Subclasses
 * fill the fields directly, and nothing here computes or validates the values.
 */
using System;

using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    public abstract class StatisticInfo : DataComponentBase
    {
        #region Fields

        /// <summary>
        /// The counters are plain ints with no checks, so they keep any assigned value, negatives
        /// included.
        /// </summary>
        protected int blogs;
        protected int bookMarks;
        /// <summary>
        /// Kept as an int here, while WebConfig.BuildVersion is a string.
        /// </summary>
        protected int buildVersion;
        protected int comments;
        protected int contacts;
        protected int guestBooks;
        protected int id;
        protected int onlines;
        protected int trackBacks;
        protected int users;
        protected int visits;

        /// <summary>
        /// Until it is assigned, lastUpdate holds the default DateTime, which is DateTime.MinValue.
        /// </summary>
        protected DateTime lastUpdate;

        #endregion

        #region Properties

        public int Blogs
        {
            get { return blogs; }
            set { blogs = value; }
        }


        public int BookMarks
        {
            get { return bookMarks; }
            set { bookMarks = value; }
        }


        public int BuildVersion
        {
            get { return buildVersion; }
            set { buildVersion = value; }
        }


        public int Comments
        {
            get { return comments; }
            set { comments = value; }
        }


        public int Contacts
        {
            get { return contacts; }
            set { contacts = value; }
        }


        public int GuestBooks
        {
            get { return guestBooks; }
            set { guestBooks = value; }
        }


        public int Id
        {
            get { return id; }
            set { id = value; }
        }


        public int Onlines
        {
            get { return onlines; }
            set { onlines = value; }
        }


        public int TrackBacks
        {
            get { return trackBacks; }
            set { trackBacks = value; }
        }


        public int Users
        {
            get { return users; }
            set { users = value; }
        }


        public int Visits
        {
            get { return visits; }
            set { visits = value; }
        }


        /// <summary>
        /// The value is stored as given; no time zone conversion is done here.
        /// </summary>
        public DateTime LastUpdate
        {
            get { return lastUpdate; }
            set { lastUpdate = value; }
        }

        #endregion
    }
}
