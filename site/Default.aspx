<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.DefaultForm" %>
