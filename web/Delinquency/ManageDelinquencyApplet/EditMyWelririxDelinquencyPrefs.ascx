<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<p>Title <wx:EditBox ID="eb_DashboardTitle" runat="server" />
   Refresh (minutes) <wx:EditBox ID="eb_DashboardRefresh" runat="server" /></p>
<p>Show <wx:DropDownBox ID="ddbViewSetting" runat="server">
    <wx:DropDownItem Value="" Text="Accounts with an assignee or a responsibility" />
    <wx:DropDownItem Value="Assigned" Text="Assigned to me" />
    <wx:DropDownItem Value="Supervisor" Text="Supervised by me" />
    <wx:DropDownItem Value="Responsible" Text="My responsibilities" />
</wx:DropDownBox></p>
