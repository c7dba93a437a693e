<%@ Page Language="C#" Inherits="Welririx.Billing.BillGridPopup" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Account Bills</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server" Bind="Account.Address" />
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Bills">
        <wx:Grid ID="grdBillLookup" runat="server" KeyColumn="gcBillKey" SortColumn="gcBillDate">
            <wx:GridColumn ID="gcBillNo" Caption="Bill No" ZoomRule="OnViewBill" ZoomColumn="gcBillKey" />
            <wx:GridColumn ID="gcBillType" Caption="Bill Type" ZoomRule="OnViewBillType" ZoomColumn="gcBillTypeKey" />
            <wx:GridColumn ID="gcBillDate" Caption="Bill Date" />
            <wx:GridColumn ID="gcDueDate" Caption="Due Date" />
            <wx:GridColumn ID="gcPaidDate" Caption="Paid Date" />
            <wx:GridColumn ID="gcPrincipal" Caption="Principal" />
            <wx:GridColumn ID="gcPenalty" Caption="Penalty" />
            <wx:GridColumn ID="gcBillAmount" Caption="Bill Amount" />
            <wx:GridColumn ID="gcBillNotes" Caption="Notes" />
            <wx:GridColumn ID="gcAccountKey" HideAlways="true" />
            <wx:GridColumn ID="gcBillTypeKey" HideAlways="true" />
            <wx:GridColumn ID="gcBillKey" HideAlways="true" />
        </wx:Grid>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
