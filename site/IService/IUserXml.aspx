<%@ Page Language="C#" Inherits="TelriNia.Web.IService.IUserXml" %>
