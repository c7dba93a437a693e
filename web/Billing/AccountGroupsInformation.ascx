<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<%-- Filled at run time by the viewer (DisplayGroupsInfo): alerts, account, bills, delinquency,
     pending and resolved activity, log. --%>
<wx:GroupArea ID="gaPageGroups" runat="server" />
