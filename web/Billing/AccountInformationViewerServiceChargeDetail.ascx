<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerServiceChargeDetail" %>
<wx:GroupArea ID="gaServiceCharge" runat="server" Title="Service Charges">
<wx:Grid ID="grdServiceCharge" runat="server" KeyColumn="gcServiceChargeKey">
    <wx:GridColumn ID="gcServiceChargeKey" HideAlways="true" />
    <wx:GridColumn ID="gcOneoffCharge" Caption="Charge" ZoomRule="OnClickOneoffChargeInfoViewer" ZoomColumn="gcOneoffChargeKey" />
    <wx:GridColumn ID="gcDescription" Caption="Description" />
    <wx:GridColumn ID="gcChargeBy" Caption="Charged By" />
    <wx:GridColumn ID="gcDate" Caption="Date" />
    <wx:GridColumn ID="gcQuantity" Caption="Quantity" />
    <wx:GridColumn ID="gcAmount" Caption="Amount" />
    <wx:GridColumn ID="gcBill" Caption="Bill" />
    <wx:GridColumn ID="gcOneoffChargeKey" HideAlways="true" />
</wx:Grid>
<wx:Label ID="labelAccountTxt" runat="server" Text="Account" />
<wx:TextTemplate ID="ttPendingCredits" runat="server" Template="{0}"><wx:Label ID="ttPendingCredits_0" runat="server" Text="Pending credits" ClickRuleId="OnClickReallocateCredits" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewAccountTransactionSummaryLink" runat="server" Template="{0}"><wx:Label ID="ttViewAccountTransactionSummaryLink_0" runat="server" Text="View account transactions" ClickRuleId="OnViewAllAccountTransactions" /></wx:TextTemplate>
<wx:Label ID="labelDepositsAndInterest" runat="server" Text="Deposits and interest" />
<p>Deposit balance <wx:EditBox ID="ebDepositBalance" runat="server" /> Interest balance <wx:EditBox ID="ebInterestBalance" runat="server" /></p>
<wx:TextTemplate ID="ttModifyDepositDemandLink" runat="server" Template="{0}"><wx:Label ID="ttModifyDepositDemandLink_0" runat="server" Text="Add deposit charge" ClickRuleId="OnAddDepositCharge" /></wx:TextTemplate>
<wx:TextTemplate ID="ttApplyToAccountRefundLink" runat="server" Template="{0}"><wx:Label ID="ttApplyToAccountRefundLink_0" runat="server" Text="Apply deposits" ClickRuleId="OnClickApplyDeposit" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewDITransactionSummaryLink" runat="server" Template="{0}"><wx:Label ID="ttViewDITransactionSummaryLink_0" runat="server" Text="View deposit transactions" ClickRuleId="OnViewAllDepositTransactions" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAppEventLinkRet" runat="server" Template="{0}"><wx:Label ID="ttAppEventLinkRet_0" runat="server" Text="Return" ClickRuleId="ReturnFromQuickLink" /></wx:TextTemplate>
</wx:GroupArea>
