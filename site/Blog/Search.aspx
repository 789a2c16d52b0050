<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.WebBlog.SearchForm" %>
