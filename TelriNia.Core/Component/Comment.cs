/*
 * Fills a comment from a data record and writes it out as a Comment XML element, using the fields
 * it inherits from CommentInfo plus its own enum-typed mode.
 */
using System;
using System.Data;
using System.Xml;
using System.Security.Cryptography;

namespace TelriNia.Core.Component
{
    public class Comment : Model.CommentInfo, Framework.Component.IComponentId
    {

       private CommentModeType mode;


        public Comment()
        {
           
        }


        /// <summary>
        /// Hides the base byte Mode with new rather than overriding it, so code that holds the
        /// object as CommentInfo reads the base field, which Parse does not set.
        /// </summary>
        public new CommentModeType Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        /// <summary>
        /// Each column is cast directly, so a DBNull or a differently typed value in any of these
        /// columns throws InvalidCastException.
        /// </summary>
        public override void Parse(IDataRecord dr)
        {
            this.blogId = (int)dr["BlogId"];
            this.content = (string)dr["Content"];
            this.createDate = (DateTime)dr["CreateDate"];
            this.id = (int)dr["Id"];
            this.iP = (string)dr["IP"];
            this.mode = (CommentModeType)dr["Mode"];
            this.nickName = (string)dr["NickName"];
            this.userId = (int)dr["UserId"];
           
        }



        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Comment");


            writer.WriteAttributeString("BlogId", this.blogId + "");

            writer.WriteAttributeString("Content", this.content );

            writer.WriteAttributeString("CreateDate", this.createDate + "");

            writer.WriteAttributeString("Id", this.id + "");

            writer.WriteAttributeString("IP", this.iP);

            writer.WriteAttributeString("Mode", this.mode + "");

            writer.WriteAttributeString("NickName", this.nickName);

            writer.WriteAttributeString("UserId", this.userId + "");

            writer.WriteEndElement();
        }
    }

  

}
