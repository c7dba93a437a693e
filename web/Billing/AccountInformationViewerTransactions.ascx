<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerActsFees" %>
<wx:GroupArea ID="gbOuterMain" runat="server">
<wx:GroupArea ID="GBBalances" runat="server" Title="Balances">
<p><wx:EditBox ID="ebAgingCurrent" runat="server" LabelText="Current" Bind="ViewAccount.CurrentBalance" ReadOnly="true" />
   <wx:EditBox ID="ebAgingTotal" runat="server" LabelText="Total" Bind="ViewAccount.TotalBalance" ReadOnly="true" /></p>
<wx:TextTemplate ID="ttViewAllBalancesLink" runat="server" Template="{0}"><wx:Label ID="ttViewAllBalancesLink_0" runat="server" Text="View all balances" ClickRuleId="OnViewAllBalances" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBBills" runat="server" Title="Bills">
<p><wx:Label ID="labelCurrentBill" runat="server" Text="Current Bill" ClickRuleId="OnClickReviewCurrentBillOnTransactions" />
   <wx:EditBox ID="ebCurrentBillBillAmount" runat="server" LabelText="Amount" Bind="CurrentBill.BillAmount" ReadOnly="true" />
   <wx:EditBox ID="ebCurrentBillDueDate" runat="server" LabelText="Due" Bind="CurrentBill.DueDate" ReadOnly="true" />
   <wx:EditBox ID="ebCurrentBillDelinquentDate" runat="server" LabelText="Delinquent" Bind="CurrentBill.DelinquentDate" ReadOnly="true" /></p>
<p><wx:Label ID="labelPriorBill" runat="server" Text="Prior Bill" ClickRuleId="OnClickReviewPriorBillOnTransactions" />
   <wx:EditBox ID="ebPriorBillBillAmount" runat="server" LabelText="Amount" Bind="PriorBill.BillAmount" ReadOnly="true" />
   <wx:EditBox ID="ebPriorBillDueDate" runat="server" LabelText="Due" Bind="PriorBill.DueDate" ReadOnly="true" />
   <wx:EditBox ID="ebPriorBillDelinquentDate" runat="server" LabelText="Delinquent" Bind="PriorBill.DelinquentDate" ReadOnly="true" /></p>
<wx:TextTemplate ID="ttReviewAllBillsLink" runat="server" Template="{0}"><wx:Label ID="ttReviewAllBillsLink_0" runat="server" Text="Review all bills" ClickRuleId="OnClickViewBills" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBLastPayment" runat="server" Title="Last Payment">
<p><wx:EditBox ID="ebPaymentAmount" runat="server" LabelText="Amount" Bind="LastPayment.Amount" ReadOnly="true" />
   <wx:EditBox ID="ebPaymentDate" runat="server" LabelText="Received" Bind="LastPayment.ReceivedDateTime" ReadOnly="true" />
   <wx:EditBox ID="ebPaymentStatus" runat="server" LabelText="Status" Bind="LastPayment.Status" ReadOnly="true" /></p>
<wx:TextTemplate ID="ttViewLastPaymentDetailsLink" runat="server" Template="{0}"><wx:Label ID="ttViewLastPaymentDetailsLink_0" runat="server" Text="View details" ClickRuleId="OnClickReviewLastPaymentOnTransactions" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewAllPaymentsLink" runat="server" Template="{0}"><wx:Label ID="ttViewAllPaymentsLink_0" runat="server" Text="View all payments" ClickRuleId="OnViewAllPayments" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBServiceCharges" runat="server" Title="Service Charges">
<wx:TextTemplate ID="ttUnappliedCredits" runat="server" Template="{1}"><wx:Label ID="ttUnappliedCredits_0" runat="server" Text="Transfer unapplied credits" ClickRuleId="OnClickTransferCredits" /><wx:Label ID="ttUnappliedCredits_1" runat="server" Text="No unapplied credits" /></wx:TextTemplate>
<wx:TextTemplate ID="ttReconcileTransactions" runat="server" Template=" {0}"><wx:Label ID="ttReconcileTransactions_0" runat="server" Text="Reconcile account" ClickRuleId="OnClickReconcileAccount" /></wx:TextTemplate>
<wx:UserControlContainer ID="uccServiceChargeDetail" runat="server" />
<%-- Filled at run time: one-off charges, trade wastes, deposit charges, transactions. --%>
<wx:GroupArea ID="gaServiceChargeMain" runat="server" />
</wx:GroupArea>
</wx:GroupArea>
