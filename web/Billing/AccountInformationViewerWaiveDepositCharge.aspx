<%@ Page Language="C#" Inherits="Welririx.Billing.WaiveDepositCharge" %>
<!DOCTYPE html>
<html>
<head><title>Waive Deposit Charge</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="gaWaiveDepositCharge" runat="server" Title="Waive Deposit Charge">
        <p><wx:EditBox ID="ebDepositCharge" runat="server" LabelText="Deposit Charge" Bind="DepositCharge.LineItemSetup.Code" ReadOnly="true" />
           <wx:EditBox ID="ebAmount" runat="server" LabelText="Amount" Bind="DepositCharge.Amount" ReadOnly="true" /></p>
        <p><wx:EditBox ID="ebWaivedBy" runat="server" LabelText="Waived By" Bind="DepositCharge.WaivedBy.EmployeeID" ChangeRuleId="OnChangeWaivedBy" />
           <wx:EditBox ID="ebWaivedByName" runat="server" ReadOnly="true" />
           <wx:EditBox ID="ebWaivedDate" runat="server" LabelText="Waived Date" ReadOnly="true" /></p>
        <p><wx:Label ID="lblComments" runat="server" Text="Comments" /><br />
           <wx:HTMLComments ID="htDepositComments" runat="server" /></p>
        <p><wx:Button ID="btnSave" runat="server" Text="Save" ClickRuleId="OnSaveWaiveDepositCharge" />
           <wx:Button ID="btnCancel" runat="server" Text="Cancel" ClickRuleId="CloseWindow" /></p>
    </wx:GroupArea>
</form>
</body>
</html>
