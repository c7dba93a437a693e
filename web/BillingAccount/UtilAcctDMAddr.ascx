<%@ Control Language="C#" Inherits="Welririx.Billing.Account.UtilAcctDMAddr" %>
<wx:GroupBox ID="gbUtilAddrDMTab" runat="server" GroupBoxTitle="Utility Accounts">
    <wx:SubProcessBox ID="spbDMUtilAddr" runat="server" />
</wx:GroupBox>
