<%@ Control Language="C#" Inherits="Welririx.BillingAccount.UtilAcctDMContact" %>
<wx:SubProcessBox ID="spbDMUtilContact" runat="server" />
<wx:SubProcessBox ID="SubProcessBox1" runat="server" />
