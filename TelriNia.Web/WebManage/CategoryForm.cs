/*
 * Admin page for the category tree. The Action value routes to Edit, Delete or UpdateCache, and
 * any other value routes to a paged List. Each path checks its own permission. Edit and Delete
 * call CategoryBiz.UpdateTree and then CategoryBiz.Clear after they change data. UpdateCache runs
 * the same pair and also writes the file cache. LoadItem maps the Id parameter to a category, or
 * to null when Id is absent or not OK.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.IO;


using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 分类管理界面
    /// </summary>
    public class CategoryForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Category.xslt";

            HasPermission(ManageTaskType.CategoryLoad);

            switch (ServerContext.Action)
            {
                case WebAction.Edit:
                    Edit();
                    break;
                case WebAction.Delete:
                    Delete();
                    break;
                case WebAction.UpdateCache:
                    UpdateCache();
                    break;
                default:
                    List();
                    break;
            }
        }

        private void List()
        {
            HasPermission(ManageTaskType.CategoryLoad);

            ServerContext.Variables.Add("Action", "List");

            Render(CategoryBiz.MadePaging());

            Render(ChannelBiz.Current);
        }

        private void Edit()
        {
            HasPermission(ManageTaskType.CategroyEdit);

            ServerContext.Variables.Add("Action", "Edit");
            // The view receives ParentId from the query string, while the parent actually used for
            // a new category is read from the posted form field ParentId.
            ServerContext.Variables.Add("ParentId", Request.QueryString["ParentId"]);

            ComponentCollection<Category> categories = null;
            Category parent = null;

            HttpParam<int> param = ServerContext.Params.Form["ParentId"].ToId();
            if (param.State == HttpParamStateType.OK)
            {
                parent = CategoryBiz.LoadUnsafe(param.Value);
            }

            // An existing category is offered only the categories of its own channel. A new one
            // sees all categories.
            Category category = LoadItem();
            if (category != null)
            {
                categories = CategoryBiz.LoadByChannelId(category.ChannelId); //编辑用
            }
            else
            {
                categories = CategoryBiz.LoadAll(); //新增用
            }

            Render(ChannelBiz.Current);
            // The current data is rendered before the postback branch, so the form also shows on a
            // plain GET.
            Render(category);
            Render(categories);

            if (IsPostBack)
            {
                if (category == null)
                {
                    category = Category.Create(parent);

                    CategoryBiz.Change(category);

                    CategoryBiz.Save(category);

                    // Id is read only after the first Save. A category whose RootId is still 0
                    // after creation becomes its own root with Depth 1, and a second Save stores
                    // that change.
                    if (category.RootId == 0)
                    {
                        category.RootId = category.Id;
                        category.Depth = 1;

                        CategoryBiz.Save(category);
                    }
                }
                else
                {
                    CategoryBiz.Change(category);
                    CategoryBiz.Save(category);

                    // For an existing category, ChangeParent is called after the edited fields are
                    // saved.
                    CategoryBiz.ChangeParent(category);
                }

                // Rebuilding the tree and then clearing the cache makes later reads reflect this
                // change, and only then does the page redirect back to the list.
                CategoryBiz.UpdateTree();
                CategoryBiz.Clear();

                HttpUtility.Redirect("?");
            }
        }

        private void Delete()
        {
            HasPermission(ManageTaskType.CategroyDelete);

            Category category = LoadItem();

            CategoryBiz.Delete(category);

            CategoryBiz.UpdateTree();
            CategoryBiz.Clear();

            HttpUtility.Redirect("?");
        }

        private Category LoadItem()
        {
            Category category = null;
            HttpParam<int> param = ServerContext.Id("Id");
            if (param.State == HttpParamStateType.OK)
            {
                category = CategoryBiz.LoadUnsafe(param.Value);
            }
            return category;
        }

        private void UpdateCache()
        {
            CategoryBiz.UpdateTree();
            CategoryBiz.Clear();

            CategoryBiz.SaveCacheToFile();

            HttpUtility.Redirect("?");
        }
    }
}
