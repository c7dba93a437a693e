<%@ Control Language="C#" Inherits="Welririx.Billing.ExternalAccounts" %>
<%-- No applet loads this control; it declares its code-behind's fields only (MapDrawer1 aside). --%>
<wx:GroupBox ID="GBInformation" runat="server">
<p>Customer <wx:EditBox ID="ebCustomer" runat="server" /></p>
<wx:UserControlContainer ID="uccAddress" runat="server"><wx:Label ID="lblServiceAddress" runat="server" Text="Service address" /></wx:UserControlContainer>
<wx:Button ID="Button1" runat="server" Text="Review Address" ClickRuleId="OnClickReviewAddress" />
<p>Current <wx:EditBox ID="ebCurrentBalance" runat="server" /> Delinquent <wx:EditBox ID="ebDelinqBalance" runat="server" />
<wx:Label ID="lblTotalBalanceLine" runat="server" Text="|" /> Total <wx:EditBox ID="ebTotalBalance" runat="server" /> Last 4 <wx:EditBox ID="ebLast4" runat="server" /></p>
<wx:TabPane ID="tpAccountInfo" runat="server" />
</wx:GroupBox>
