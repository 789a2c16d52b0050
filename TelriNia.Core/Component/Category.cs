/*
 * Category node in a tree that stores depth, root and parent ids, and comma-joined id lists for
 * its parent and child chains. Child and parent collections are filled lazily from
 * CategoryBiz.Current by matching parentId and id. BuilderChildTree and BuilderParentTree walk
 * those collections recursively to collect ids. Create, Child and Root build new unsaved
 * categories. Parse and WriteXml map the same set of fields.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml;
using TelriNia.Core.Business;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Component
{
    public class Category : CategoryInfo, IComponentId
    {
        private ComponentCollection<Category> childCollection;
        private ComponentCollection<Category> parentCollection;
        private ChannelModelType model;
        private CategoryStateType state;
        public Category()
        {
        }
        /// <summary>
        /// Filled once and then cached, so later changes to CategoryBiz.Current are not seen; the
        /// first read also overwrites childCount with the number found.
        /// </summary>
        public ComponentCollection<Category> ChildCollection
        {
            get
            {
                if(this.childCollection == null)
                {
                    this.childCollection = new ComponentCollection<Category>();
                    childCollection.AddRange(CategoryBiz.Current.FindAll(item => item.parentId == id));
                    childCount = childCollection.Count;
                }
                return this.childCollection;
            }
        }

        /// <summary>
        /// Holds every category whose id equals this parentId: one if ids are unique, none when no
        /// category has that id.
        /// </summary>
        public ComponentCollection<Category> ParentCollection
        {
            get
            {
                if(this.parentCollection == null)
                {
                    this.parentCollection = new ComponentCollection<Category>();
                    parentCollection.AddRange(CategoryBiz.Current.FindAll(item => item.id == parentId));
                }
                return this.parentCollection;
            }
        }
        /// <summary>
        /// Passing null gives a root; otherwise a child one level below the given category.
        /// </summary>
        public static Category Create(Category category)
        {
            if (category == null)
                return Category.Root();
            return Category.Child(category);
        }

        public static Category Child(Category category)
        {
            if (category == null)
                return Root();
            Category item = new Category();
            item.rootId = category.rootId;
            item.parentId = category.id;
            item.depth = category.depth + 1;
            // The new item still has id 0, so the walk adds 0 first and then follows
            // ParentCollection upward from the category whose id equals category.id. Example:
            // parent 5, whose parentId is 2, and 2 has no parent in the list, gives [0,5,2] and
            // then "0,5,2".
            List<int> parentTree = new List<int>();
            item.BuilderParentTree(parentTree);
            item.parentTree = TypeHelper.Join(",", parentTree);
            item.childTree = string.Empty;
            // Setting the field to an empty collection first keeps the lazy getter from searching
            // CategoryBiz.Current, so childCount comes out as 0.
            item.childCollection = new ComponentCollection<Category>();
            item.childCount = item.ChildCollection.Count;
            return item; 
        }

        public static Category Root()
        {
            // Only the two tree strings are set; ids, depth and the other fields keep their
            // defaults.
            return new Category { parentTree = string.Empty, childTree = string.Empty };
        }

        /// <summary>
        /// Pre-order walk that adds the node's own id, then each child's subtree. Example: 1 with
        /// children 2 and 3, where 2 has child 4, gives [1,2,4,3].
        /// </summary>
        public void BuilderChildTree(List<int> builder)
        {
            builder.Add(this.id);
            // Reading the property first fills the cache, so the childCollection field used on the
            // next line is not null.
            if (this.ChildCollection.Count > 0)
            {
                this.childCollection.ForEach(item =>
                {
                    item.BuilderChildTree(builder);
                });
            }
        }
        /// <summary>
        /// Adds this id, then the parent's id, repeating up the chain until a node has no matching
        /// parent.
        /// </summary>
        public void BuilderParentTree(List<int> builder)
        {
            builder.Add(this.id);
            if (this.ParentCollection.Count > 0)
            {
                this.parentCollection.ForEach(item =>
                {
                    item.BuilderParentTree(builder);
                });
            }
        }
        public ChannelModelType Model
		{
            get { return model; }
            set { model = value; }
        }
        public CategoryStateType State
		{
            get { return state; }
            set { state = value; }
        }
        /// <summary>
        /// Like Blog.Parse, every column must be present, non-null and of the exact type being cast
        /// to.
        /// </summary>
        public override void Parse(IDataRecord dr)
        {
            channelId = (int)dr["ChannelId"];
            childCount = (int)dr["ChildCount"];
            childTree = (string)dr["ChildTree"];
            count = (int)dr["Count"];
            createDate = (System.DateTime)dr["CreateDate"];
            depth = (int)dr["Depth"];
            id = (int)dr["Id"];
            lftId = (int)dr["LftId"];
            model = (ChannelModelType)dr["Model"];
            name = (string)dr["Name"];
            orders = (int)dr["Orders"];
            parentId = (int)dr["ParentId"];
            parentTree = (string)dr["ParentTree"];
            rgtId = (int)dr["RgtId"];
            rootId = (int)dr["RootId"];
            state = (CategoryStateType)dr["State"];
            title = (string)dr["Title"];
            total = (int)dr["Total"];
        }
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Category");
            writer.WriteAttributeString("ChannelId", channelId + "");
            writer.WriteAttributeString("ChildCount", childCount + "");
            writer.WriteAttributeString("ChildTree", childTree);
            writer.WriteAttributeString("Count", count + "");
            writer.WriteAttributeString("CreateDate", createDate + "");
            writer.WriteAttributeString("Depth", depth + "");
            writer.WriteAttributeString("Id", id + "");
            writer.WriteAttributeString("LftId", lftId + "");
            writer.WriteAttributeString("Model", model + "");
            writer.WriteAttributeString("Name", name);
            writer.WriteAttributeString("Orders", orders + "");
            writer.WriteAttributeString("ParentId", parentId + "");
            writer.WriteAttributeString("ParentTree", parentTree);
            writer.WriteAttributeString("RgtId", rgtId + "");
            writer.WriteAttributeString("RootId", rootId + "");
            writer.WriteAttributeString("State", state + "");
            writer.WriteAttributeString("Title", title);
            writer.WriteAttributeString("Total", total + "");
            writer.WriteEndElement();
        }
    }
}
