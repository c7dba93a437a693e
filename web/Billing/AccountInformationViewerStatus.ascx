<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerStatus" %>
<table>
<tr>
<td style="vertical-align:top">
    <wx:GroupArea ID="GroupArea1" runat="server">
        <wx:TextTemplate ID="ttStatusAlerts1" runat="server" />
        <wx:TextTemplate ID="ttStatusExpireAlertLink1" runat="server" />
        <wx:TextTemplate ID="ttStatusAlerts2" runat="server" />
        <wx:TextTemplate ID="ttStatusExpireAlertLink2" runat="server" />
    </wx:GroupArea>
    <%-- The applet swaps AccountGroupsInformation.ascx in here and fills the gaPageGroups that
         it holds; the container comes first so that FindControl meets that one. --%>
    <wx:UserControlContainer ID="uccLeftSideGroups" runat="server" />
    <wx:GroupArea ID="gaPageGroups" runat="server" />
</td>
<td style="vertical-align:top">
    <%-- Likewise RightSideGroups.ascx, which holds the gaRightSideGroups that the applet fills. --%>
    <wx:UserControlContainer ID="uccRightSideGroups" runat="server" />
    <wx:GroupArea ID="gaRightSideGroups" runat="server" />
    <wx:GroupArea ID="gaQuickLinks" runat="server" />
</td>
</tr>
</table>
