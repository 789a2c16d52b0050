<%@ Page Language="C#" Inherits="TelriNia.Web.WebManage.UserPermissionForm" %>
