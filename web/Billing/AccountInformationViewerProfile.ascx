<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerProfile" %>
<wx:UserControlContainer ID="uccProfileMain" runat="server">
<wx:GroupArea ID="gaAccount" runat="server" Title="Account">
<table>
<tr><td>Status</td><td><wx:EditBox ID="ebAccountStatus" runat="server" Bind="ViewAccount.Status" /></td></tr>
<tr><td>Initiated</td><td><wx:EditBox ID="ebInitiatedDate" runat="server" Bind="ViewAccount.InitiatedDateTime" /></td></tr>
<tr><td>Billing status</td><td><wx:EditBox ID="ebBillingStatus" runat="server" Bind="ViewAccount.BillingStatus.Code" /></td></tr>
<tr><td>Billing status date</td><td><wx:EditBox ID="ebBillingStatusDate" runat="server" Bind="ViewAccount.BillingStatusDateTime" /></td></tr>
<%-- The cycle shows only under the Utility Billing licence, in the box that Rule_swpProfile builds (ebBillingCycle). --%>
<wx:EditBox ID="ebCycle" runat="server" Visible="false" />
<tr><td>Occupant</td><td><wx:EditBox ID="ebOccupant" runat="server" Bind="ViewAccount.Occupant" /></td></tr>
</table>
<wx:TextTemplate ID="ttReviewAllAccountDetailsLink" runat="server" Template=" {0}"><wx:Label ID="ttReviewAllAccountDetailsLink_0" runat="server" Text="Review all account details" ClickRuleId="OnClickReviewProfileAccount" /></wx:TextTemplate>
</wx:GroupArea>
</wx:UserControlContainer>
<%-- Filled at run time by Rule_swpProfile: account, contacts, account values, attachments. --%>
<wx:GroupArea ID="gaProfileMain" runat="server" />
