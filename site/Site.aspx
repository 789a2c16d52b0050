<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.SiteForm" %>
