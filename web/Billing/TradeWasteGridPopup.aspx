<%@ Page Language="C#" Inherits="Welririx.Billing.TradeWasteGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Account Trade Waste</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server">Address <wx:EditBox ID="ebAddress" runat="server" Bind="Account.Address.Street" ReadOnly="true" /></wxp:AddressControl>
    </wx:GroupArea>
    <wx:GroupArea ID="gaTransactionGrid" runat="server" Title="Trade Waste">
        <wx:Grid ID="gdAccountTradeWaste" runat="server" Bind="AccountTradeWasteCollection" KeyColumn="gcAccountTradeWasteKey">
            <wx:GridColumn ID="gcAccountTradeWasteKey" Bind="AccountTradeWaste.AccountTradeWasteKey" Caption="Trade Waste No" ZoomRule="OnSelectAccountTradeWaste" />
            <wx:GridColumn ID="gcDescription" Bind="AccountTradeWaste.Description" Caption="Description" />
            <wx:GridColumn ID="gcStartDate" Bind="AccountTradeWaste.StartDate" Caption="Start Date" />
        </wx:Grid>
    </wx:GroupArea>
    <wx:GroupArea ID="gaPaymentsGrid" runat="server" Visible="false"><wx:Grid ID="grdSearch" runat="server" /></wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
