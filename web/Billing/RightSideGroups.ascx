<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<%-- Filled at run time by the viewer (DisplayRightSideGroupsInfo): consumption history,
     services, permits and licences, quick links. --%>
<wx:GroupArea ID="gaRightSideGroups" runat="server" />
