<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.WebUser.MyAccountForm" %>
