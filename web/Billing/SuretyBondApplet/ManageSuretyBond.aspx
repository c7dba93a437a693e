<%@ Page Language="C#" Inherits="Welririx.Billing.ManageSuretyBond" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Surety Bond</title></head>
<body>
<form id="form1" runat="server">
    <wx:GroupArea ID="GroupArea1" runat="server" Title="Surety Bond">
        <p><wx:EditBox ID="ebAccountNumber" runat="server" LabelText="Account No" Bind="SuretyBond.Account.Number" ReadOnly="true" /></p>
        <p><wx:EditBox ID="ebPolicyNumber" runat="server" LabelText="Policy No" Bind="SuretyBond.PolicyNumber" Required="true" />
           <wx:EditBox ID="ebPolicyAmount" runat="server" LabelText="Policy amount" Bind="SuretyBond.PolicyAmount" Required="true" /></p>
        <p><wx:EditBox ID="ebEffectiveDate" runat="server" LabelText="Effective" Bind="SuretyBond.EffectiveDate" Required="true" />
           <wx:EditBox ID="ebExpiryDate" runat="server" LabelText="Expires" Bind="SuretyBond.ExpiryDate" Required="true" /></p>
        <p><wx:EditBox ID="ebCollectedAmount" runat="server" LabelText="Collected amount" Bind="SuretyBond.CollectedAmount" />
           <wx:EditBox ID="ebCollectedOn" runat="server" LabelText="Collected on" Bind="SuretyBond.CollectedOn" /></p>
        <p><wx:Label ID="lblContact" runat="server" Text="Contact" />
           <wx:UserControlContainer ID="uccContact" runat="server" /></p>
    </wx:GroupArea>
    <wx:NavigationBar ID="NavigationBar1" runat="server" />
    <wx:Button ID="btnSave" runat="server" Text="Save" ClickRuleId="OnSaveSuretyBond" />
    <wx:Button ID="btnSpace" runat="server" Text=" " Enabled="false" />
    <wx:Button ID="btnClose" runat="server" Text="Close" ClickRuleId="OnCloseSuretyBondPopup" />
</form>
</body>
</html>
