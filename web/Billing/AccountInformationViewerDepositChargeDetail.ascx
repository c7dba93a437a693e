<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerDepositChargeDetail" %>
<wx:GroupArea ID="gaDepositCharge" runat="server" Title="Deposit Charges">
<wx:Grid ID="grdDepositCharge" runat="server" KeyColumn="gcDepositChargeKey">
    <wx:GridColumn ID="gcDepositCharge" Caption="Deposit Charge" ZoomRule="OnClickDepositChargeInfoViewer" ZoomColumn="gcDepositChargeKey" />
    <wx:GridColumn ID="gcDescription" Caption="Description" />
    <wx:GridColumn ID="gcChargeBy" Caption="Charged By" />
    <wx:GridColumn ID="gcDate" Caption="Date" />
    <wx:GridColumn ID="gcAmount" Caption="Amount" />
    <wx:GridColumn ID="gcBill" Caption="Bill" />
    <wx:GridColumn ID="gcWaiveDepositCharge" Caption="Waive" ZoomRule="OnClickWaiveOrBillNumberOrReinstate" ZoomColumn="gcDepositChargeKey" />
    <wx:GridColumn ID="gcDepositChargeKey" HideAlways="true" />
</wx:Grid>
<wx:TextTemplate ID="ttViewDITransactionLink" runat="server" Template="{0}"><wx:Label ID="ttViewDITransactionLink_0" runat="server" Text="View deposit transactions" ClickRuleId="OnViewAllDepositTransactions" /></wx:TextTemplate>
</wx:GroupArea>
