<%@ Control Language="C#" Inherits="Welririx.Billing.AccountNumberPopup" %>
<wx:SearchGridLayout ID="sAccountGridLayout" runat="server" Title="Find Account">
    <p>Account No <wx:EditBox ID="ebAccount" runat="server" Bind="Account.Number" Operator="Contains" />
       Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" Operator="Contains" /></p>
    <p>Last name <wx:EditBox ID="ebLastName" runat="server" Bind="Account.Customer" Operator="Contains" />
       First name <wx:EditBox ID="ebFirstName" runat="server" Bind="Account.Customer" Operator="Contains" />
       MI <wx:EditBox ID="ebMI" runat="server" Bind="Account.Customer" Operator="Contains" /></p>
    <p><wx:Label ID="lblAddress" runat="server" Text="Address" />
       <wx:UserControlContainer ID="uccAddressInfo" runat="server"><wx:EditBox ID="ebAddress" runat="server" Bind="Account.Address.Street" Operator="Contains" /></wx:UserControlContainer></p>
    <wx:Grid ID="gdAccountNumberSearch" runat="server" KeyColumn="gcAccountKey" MultiSelect="true">
        <wx:GridColumn ID="gcAccountKey" Bind="Account.AccountKey" HideAlways="true" />
        <wx:GridColumn ID="gcAccountNo" Bind="Account.Number" Caption="Account No" />
        <wx:GridColumn ID="gcCustomer" Bind="Account.Customer" Caption="Customer" />
        <wx:GridColumn ID="gcStatus" Bind="Account.Status" Caption="Status" />
        <wx:GridColumn ID="gcAddress" Bind="Account.Address.Street" Caption="Address" />
    </wx:Grid>
</wx:SearchGridLayout>
