/*
 * An abstract holder for a settings record: build version, current and default web config text, id
 * and update date. Each is a property over a protected field that subclasses can assign directly.
 */
using System;
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    public abstract class SettingInfo : DataComponentBase
    {
        #region Property

        /// <summary>
        /// A plain int with no range check. Whatever is stored is returned as it is.
        /// </summary>
        public int BuildVersion
        {
            get
            {
                return buildVersion;
            }
            set
            {
                buildVersion = value;
            }
        }

        /// <summary>
        /// Stored separately from WebConfig, so each value can be read or replaced on its own.
        /// </summary>
        public string DefaultWebConfig
        {
            get
            {
                return defaultWebConfig;
            }
            set
            {
                defaultWebConfig = value;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public DateTime UpdateDate
        {
            get
            {
                return updateDate;
            }
            set
            {
                updateDate = value;
            }
        }

        public string WebConfig
        {
            get
            {
                return webConfig;
            }
            set
            {
                webConfig = value;
            }
        }
        #endregion

        #region Field
        /// <summary>
        /// The fields are protected so that subclasses can fill them without going through the
        /// property setters.
        /// </summary>
        protected int buildVersion;
        protected string defaultWebConfig;
        protected int id;
        protected DateTime updateDate;
        protected string webConfig;
        #endregion
    }
}
