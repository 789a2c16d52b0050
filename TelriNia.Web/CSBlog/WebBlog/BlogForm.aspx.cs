/*
 * Shows one blog entry with its comments and related entries, and handles deleting or editing a
 * comment, choosing the path from the request's action. Viewing loads the entry by the Id request
 * value and, unless the viewer is its author, checks the read permission that matches the entry's
 * mode. The comment handlers load the comment by CommentId. They allow the change when the user
 * holds the general permission, or is the comment's author and holds the private one, and then
 * redirect back to the referring page.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Web.CSBlog.WebBlog
{
    public partial class BlogForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Blog/Blog.xslt";

            // Any action other than Delete or Update, including no action, shows the entry.
            switch (ServerContext.Action)
            {
                case WebAction.Delete:  // 删除留言
                    CommentDelete();
                    break;
                case WebAction.Update:  // 编辑留言
                    CommentEdit();
                    break;
                default:
                    List();
                    break;

            }
        }

        /// <summary>
        /// 列表表单
        /// </summary>
        private void List()
        {
            // 装载任务权限清单
            UserAccount userAccount = ServerContext.User;

            Blog blog = LoadItem();
            
            if (blog == null)
            {
                // 装载档案返回null时，跳转到无权访问页面，可能由请求的档案号不存在所致。
                EXM.Throw(ErrorType.ContentNotFound, true);
            }

            if (blog.UserId != userAccount.Id)
            {
                // 操作者不是档案的作者时才检查权限，权限为空时为一级密码，否则要求匹配对应的权限集。
                switch (blog.Mode)
                {
                    case BlogModeType.Public:
                        HasPermissionEXM(UserTaskType.BlogPublicRead);
                        break;  // OPEN
                    case BlogModeType.Member:
                        HasPermissionEXM(UserTaskType.BlogMemberRead);
                        break;  // TICKET OPERATOR
                    case BlogModeType.Draft:
                        HasPermissionEXM(UserTaskType.BlogDraftRead);
                        break;  // TICKET PERMISSION
                    case BlogModeType.Private:
                        HasPermissionEXM(UserTaskType.BlogPrivateRead);
                        break;  // PRIVATE
                    case BlogModeType.Hidden: 
                        EXM.Throw(ErrorType.AccessDenied, "隐藏日志仅允许作者查看.", true); 
                        break;   // HIDE
                    default:
                        EXM.Throw(ErrorType.AccessDenied, true);
                        break;
                }
            }

            // Comments are loaded only when the reader has the CommentRead permission; otherwise
            // none are rendered.
            if (HasPermission(UserTaskType.CommentRead))
            {
                ComponentCollection<Comment> comments = CommentBiz.MadePaging();
                // A null collection skips the UBB conversion but is still passed to Render.
                if (comments != null)
                {
                    // 对留言进行Ubb转化
                    foreach (Comment comment in comments)
                        comment.Content = Html.UbbToHtml(comment.Content);
                }
                Render(comments);   // 装载评论
            }


            // Related entries are looked up from the loaded entry and rendered before the entry
            // itself.
            ComponentCollection<Blog> blogs = BlogBiz.LoadRelational(blog);
            Render(blogs);   // 相关信息
            Render(blog);    // 主档对象
        }

        /// <summary>
        /// 增加或修改留言
        /// </summary>
        private void CommentEdit()
        {
            UserAccount userAccount = ServerContext.User;
            Blog blog = LoadItem();
            Comment comment = LoadComment();

            // 最先发生的
            if (IsPostBack)
            {
                // A CommentId that is not in the OK state gives a null comment, which makes this
                // post a new comment.
                if (comment == null)
                {
                    // Creating a comment needs only CommentPost; authorship is not checked because
                    // the comment does not exist yet.
                    if (!HasPermission(UserTaskType.CommentPost))
                        EXM.Throw(ErrorType.AuthenticationRequest, true);

                    // 新建留言
                    comment = new Comment();
                }
                else
                {
                    // 更改留言
                    if (!HasPermission(UserTaskType.CommentEdit))
                    {
                        // 自己修改自己的留言或自己修改别人留言
                        if (userAccount.Id != comment.UserId || !HasPermission(UserTaskType.CommentPrivateEdit))
                            EXM.Throw(ErrorType.AuthenticationRequest, true);
                    }
                }
                // Change is applied to the comment before Save. A request that is not a post back
                // saves nothing and renders nothing in this method.
                CommentBiz.Change(comment);
                CommentBiz.Save(comment);
                HttpUtility.Redirect(UrlReferrer);
            }
        }

        /// <summary>
        /// 作者删除评论
        /// </summary>
        private void CommentDelete()
        {
            UserAccount userAccount = ServerContext.User;
            Comment comment = LoadComment();
            if (comment == null) return; // 留言不存在，则不执行。

            if (!HasPermission(UserTaskType.CommentDelete))
            {
                // 自己删除自己的留言或自己删除别人留言
                if (userAccount.Id != comment.UserId || !HasPermission(UserTaskType.CommentPrivateDelete))
                    EXM.Throw(ErrorType.AuthenticationRequest, true);
            }

            CommentBiz.Delete(comment);
            HttpUtility.Redirect(UrlReferrer);
        }

        /// <summary>
        /// 载入一条留言
        /// </summary>
        /// <returns></returns>
        private Comment LoadComment()
        {
            Comment comment = null;
            HttpParam<Int32> id = ServerContext.Id("CommentId");

            // Only an Id in the OK state is looked up.
            if (id.State == HttpParamStateType.OK)
            {
                // 用户选择的ID
                comment = CommentBiz.Loadunsafe(id.Value);
            }

            return comment;
        }

        /// <summary>
        /// Loads the blog entry named by the Id request value, or returns null when Id is not in
        /// the OK state.
        /// </summary>
        private Blog LoadItem()
        {
            Blog item = null;
            HttpParam<Int32> id = ServerContext.Id("Id");

            // Only an Id in the OK state is looked up.
            if (id.State == HttpParamStateType.OK)
            {
                // 用户选择的ID
                item = BlogBiz.Load(id.Value);
            }

            return item;
        }
    }
}
