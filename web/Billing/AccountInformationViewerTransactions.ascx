<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<p><wx:Label ID="labelCurrentBill" runat="server" Text="Current Bill" ClickRuleId="OnClickReviewCurrentBillOnTransactions" />
   <wx:Label ID="labelPriorBill" runat="server" Text="Prior Bill" ClickRuleId="OnClickReviewPriorBillOnTransactions" />
   <wx:Label ID="labelViewAllBalancesLink" runat="server" Text="View all balances" ClickRuleId="OnViewAllBalances" /></p>
<wx:TextTemplate ID="ttUnappliedCredits" runat="server" Template="{1}"><wx:Label ID="ttUnappliedCredits_0" runat="server" Text="Transfer unapplied credits" ClickRuleId="OnClickTransferCredits" /><wx:Label ID="ttUnappliedCredits_1" runat="server" Text="No unapplied credits" /></wx:TextTemplate>
<wx:TextTemplate ID="ttReconcileTransactions" runat="server" Template=" {0}"><wx:Label ID="ttReconcileTransactions_0" runat="server" Text="Reconcile account" ClickRuleId="OnClickReconcileAccount" /></wx:TextTemplate>
<wx:UserControlContainer ID="uccServiceChargeDetail" runat="server" />
<%-- Filled at run time: one-off charges, trade wastes, deposit charges, transactions. --%>
<wx:GroupArea ID="gaServiceChargeMain" runat="server" />
