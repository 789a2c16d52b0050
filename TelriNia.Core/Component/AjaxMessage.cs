/*
 * Carries one notification as mutable fields that callers fill through the constructor, Action and
 * Change, then serializes them as a single AjaxMessage XML element. Action sets the name and
 * title, optionally with debug text, and Change sets the value and message separately, so a
 * message can be built up in steps before WriteXml runs. Nothing here stores the object, and the
 * timestamp it writes is taken at the moment of serialization.
 */
using System;
using System.Xml;
using System.Security.Cryptography;

using TelriNia.Core.DAO;

using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 全站快闪通知Ajax消息
    /// </summary>
    public class AjaxMessage : ComponentBase, IComponentId
    {
        #region Constraction

        public AjaxMessage()
        {
        }

        public AjaxMessage(string name, string title)
        {
            this.name = name;
            this.title = title;
        }
       
        #endregion


        #region Public Action

        /// <summary>
        /// Leaves debug as it was, so debug text set earlier survives this call.
        /// </summary>
        public void Action(string name, string title)
        {
            this.name = name;
            this.title = title;
        }

        public void Action(string name, string title, string debug)
        {
            this.name = name;
            this.title = title;
            this.debug = debug;
        }

        /// <summary>
        /// Touches only value and message; name, title and debug keep whatever Action or the
        /// constructor set.
        /// </summary>
        public void Change(string value, string message)
        {
            this.value = value;
            this.message = message;
        }

        #endregion

        #region Properties

        protected int id;

        protected int channelId;

        protected string name;
        protected string title;
        protected string message;
        protected string value;
        protected string debug;

        protected DateTime createDate;


        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public int ChannelId
        {
            get { return this.channelId; }
            set { this.channelId = value; }
        }

        public String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public String Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public String Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        public String Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        public String Debug
        {
            get { return this.debug; }
            set { this.debug = value; }
        }

        /// <summary>
        /// Reads the clock on every access and has no setter, so two reads can differ, and the
        /// result does not come from the createDate field.
        /// </summary>
        public DateTime CreateDate
        {
            get { return System.DateTime.Now ; }
         
        }


        #endregion

        #region XML

        /// <summary>
        /// Writes every field as an attribute of one element, with numbers and the date turned into
        /// text by string concatenation, so CreateDate is formatted with the current culture at the
        /// moment of writing.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {

            writer.WriteStartElement("AjaxMessage");

            writer.WriteAttributeString("Id", this.id + "");

            writer.WriteAttributeString("ChannelId", this.channelId + "");
            writer.WriteAttributeString("Name", this.name);
            writer.WriteAttributeString("Title", this.title);
            writer.WriteAttributeString("Message", this.message);
            writer.WriteAttributeString("Value", this.value);
            writer.WriteAttributeString("Debug", this.debug);
            writer.WriteAttributeString("CreateDate", this.CreateDate + "");

            writer.WriteEndElement();

        }



        #endregion
    }



}
