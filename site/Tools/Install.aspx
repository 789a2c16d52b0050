<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.WebTools.InstallForm" %>
