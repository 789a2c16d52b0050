<%@ Page Language="C#" Inherits="TelriNia.Web.CSBlog.WebPlus.GuestBookForm" %>
