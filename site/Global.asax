<%@ Application Inherits="TelriNia.Web.CSBlog.Global" %>
