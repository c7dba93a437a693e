<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<%-- Summary of service charges above the transactions tab; its content is built at run time. --%>
