<%@ Control Language="C#" Inherits="Welririx.Billing.Account.UtilAcctDMContact" %>
<wx:SubProcessBox ID="spbDMUtilContact" runat="server" />
<wx:SubProcessBox ID="SubProcessBox1" runat="server" />
