<%@ Control Language="C#" Inherits="Welririx.Billing.AccountLookup" %>
<wx:GroupArea ID="gaLookupOptions" runat="server" Title="Lookup Account">
    <p>Customer <wx:EditBox ID="ebCustomer" runat="server" />
       Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" Operator="StartsWith" PopupRuleId="OnAccountNumberCustomPopupClick" /></p>
    <p>Status <wx:DropDownBox ID="ddAccountStatus" runat="server" SelectRuleId="OnSelectAccountStatus" />
       Delinquency <wx:DropDownBox ID="ddDelinquencyStatus" runat="server">
            <wx:DropDownItem Value="" Text="Any" />
            <wx:DropDownItem Value="B" Text="Bankrupt" />
            <wx:DropDownItem Value="D" Text="Delinquent" />
            <wx:DropDownItem Value="C" Text="In collections" />
            <wx:DropDownItem Value="L" Text="In lien" />
       </wx:DropDownBox></p>
    <p>Billing status <wx:EditBox ID="ebBillingStatus" runat="server" Bind="Account.BillingStatus" Operator="Equals" />
       Billing status date <wx:SearchRange ID="srBillingStatusDate" runat="server" Bind="Account.BillingStatusDateTime" /></p>
    <p>Service <wx:EditBox ID="ebService" runat="server" Bind="Account.AccountServices.ServiceType" Operator="Contains" />
       Water meter <wx:EditBox ID="ebWaterMeterID" runat="server" Bind="Account.AccountServices.AccountServicePositions.WaterMeter.ID" Operator="Equals" PopupRuleId="OnClickWaterMeterPopup" />
       Cycle <wx:EditBox ID="ebCycle" runat="server" Bind="Account.BillingCycle" Operator="Equals" />
       <wx:CheckBox ID="cbPaymentArrangement" runat="server" Bind="Account.PaymentArrangements" Operator="NotEquals" Text="Payment arrangement" /></p>
    <p><wx:Label ID="lblAddress" runat="server" Text="Address" />
       <wx:UserControlContainer ID="uccSearchAddress" runat="server"><wx:EditBox ID="ebAddress" runat="server" Bind="Account.Address.Street" Operator="Contains" /></wx:UserControlContainer></p>
    <p><wx:Button ID="btSearch" runat="server" Text="Search" ClickRuleId="PerformSearch" />
       <wx:Button ID="btClear" runat="server" Text="Clear" ClickRuleId="ClearForm" /></p>
</wx:GroupArea>
<wx:GroupArea ID="gaLookupResults" runat="server" Title="Accounts">
    <wx:Grid ID="grdSearch" runat="server" KeyColumn="gcAccountKey" MultiSelect="true">
        <wx:GridColumn ID="gcAccountKey" Bind="Account.AccountKey" HideAlways="true" />
        <wx:GridColumn ID="gcAccountNo" Bind="Account.Number" Caption="Account No" DataType="Zoom" Zoom="Welririx.Billing.AccountInformationViewerApplet" ZoomColumn="gcAccountKey" />
        <wx:GridColumn ID="gcCustomer" Bind="Account.Customer" Caption="Customer" />
        <wx:GridColumn ID="gcStatus" Bind="Account.Status" Caption="Status" />
        <wx:GridColumn ID="gcAddress" Bind="Account.Address.Street" Caption="Address" />
        <wx:GridColumn ID="gcBillingStatus" Bind="Account.BillingStatus" Caption="Billing Status" />
    </wx:Grid>
    <p><wx:Button ID="btBulkUpdate" runat="server" Text="Bulk Update" ClickRuleId="UpdateSelectedAccounts" />
       <wx:Button ID="btCreateServiceRequests" runat="server" Text="Create Service Requests" ClickRuleId="CreateServiceRequests" /></p>
</wx:GroupArea>
