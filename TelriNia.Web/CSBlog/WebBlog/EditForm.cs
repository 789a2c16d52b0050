/*
 * Front-end blog editor. Page_Load picks Delete for the Delete action and List for every other
 * action, including Edit. List serves both the edit form and its postback. Both List and Delete
 * use LoadItem, which turns the Id parameter into a Blog or null. In List, null means a new blog.
 * In Delete, null means there is nothing to do. Visitors with user Id 0 are refused before any
 * blog is loaded.
 */
using System;

using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.Model;

namespace TelriNia.Web.CSBlog.WebBlog
{
    public class EditForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Blog/Edit.xslt";

            switch (ServerContext.Action)
            {
                case WebAction.Delete://删除指定的Blog
                    Delete();
                    break;
                case WebAction.Edit://编辑指定的Blog内容
                    List();
                    break;
                default:
                    List();
                    break;
            }
        }

        /// <summary>
        /// Blog编辑选项UI
        /// </summary>
        private void List()
        {
            UserAccount user = ServerContext.User;
            if (user.Id == 0)
            {
                EXM.Throw(ErrorType.OperateDenied, "游客不能发布或编辑博客,请先注册!", true);
            }

            Blog blog = LoadItem();

            // With BlogEdit the checks below are skipped. Without it, creating a blog (blog is
            // null) needs BlogPrivateEdit. Changing an existing blog needs both authorship and
            // BlogPrivateEdit. Example: user 7 with only BlogPrivateEdit may edit a blog whose
            // UserId is 7, but is refused for a blog whose UserId is 9.
            if (HasPermission(UserTaskType.BlogEdit).Equals(false))
            {
                if (blog == null && HasPermission(UserTaskType.BlogPrivateEdit).Equals(false))
                {
                    EXM.Throw(ErrorType.AuthenticationRequest, true);
                }

                if (blog != null)
                {
                    if (user.Id.Equals(blog.UserId).Equals(false) || HasPermission(UserTaskType.BlogPrivateEdit).Equals(false))
                    {
                        EXM.Throw(ErrorType.AuthenticationRequest, true);
                    }
                }
            }

            // Permission is settled before the postback branch, so a blocked user's posted form
            // never reaches BlogBiz.Change or Save.
            if (IsPostBack)
            {
                if (blog == null) blog = new Blog();

                BlogBiz.Change(blog);

                BlogBiz.Save(blog);

                EXM.Throw(MessageType.DataSaveSuccess, true);
            }

            if (blog != null)
            {
                UserAccount author = UserAccountBiz.Loadunsafe(blog.UserId);
                // Renamed to Author so the stylesheet can tell the blog's author apart from other
                // rendered user data.
                if (author != null) author.ElementName = "Author";

                Render(author);
                Render(blog);
            }

            // Categories are rendered whether or not a blog was found, so a new-blog form still
            // gets its category choices.
            Render(CategoryBiz.Current);
        }

        private void Edit()
        {
        }

        private void Delete()
        {
            UserAccount user = ServerContext.User;

            Blog blog = LoadItem();
            // No matching blog means the request returns quietly: no permission check, no delete
            // and no redirect.
            if (blog == null) return;

            if (HasPermission(UserTaskType.BlogDelete).Equals(false))
            {
                // Same ownership rule as editing: without BlogDelete, the user must be the author
                // and also hold BlogPrivateDelete.
                if (user.Id.Equals(blog.UserId).Equals(false) || HasPermission(UserTaskType.BlogPrivateDelete).Equals(false))
                {
                    EXM.Throw(ErrorType.AuthenticationRequest, true);
                }
            }

            BlogBiz.Delete(blog);

            HttpUtility.Redirect(UrlReferrer);
        }

        private Blog LoadItem()
        {
            Blog blog = null;

            HttpParam<int> param = ServerContext.Id("Id");
            // Only an Id whose state is OK triggers a load. A missing or unparsable Id yields
            // null.
            if (param.State == HttpParamStateType.OK)
            {
                blog = BlogBiz.Load(param.Value);
            }

            return blog;
        }
    }
}
