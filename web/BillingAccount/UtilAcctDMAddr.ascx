<%@ Control Language="C#" Inherits="Welririx.BillingAccount.UtilAcctDMAddr" %>
<wx:GroupBox ID="gbUtilAddrDMTab" runat="server" GroupBoxTitle="Utility Accounts">
    <wx:SubProcessBox ID="spbDMUtilAddr" runat="server" />
</wx:GroupBox>
