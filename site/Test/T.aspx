<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.Test.T" %>
