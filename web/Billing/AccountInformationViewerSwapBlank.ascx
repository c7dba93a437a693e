<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<p>You do not have access to manage accounts.</p>
