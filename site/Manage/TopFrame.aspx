<%@ Page Language="C#" Inherits="TelriNia.Web.WebManage.TopFrameForm" %>
