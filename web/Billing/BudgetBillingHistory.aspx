<%@ Page Language="C#" Inherits="Welririx.Billing.BudgetBillingHistory" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<!DOCTYPE html>
<html>
<head><title>Budget Billing History</title></head>
<body>
<form id="form1" runat="server">
    <wx:NavigationBar ID="navBarBill" runat="server" />
    <wx:GroupArea ID="gaAccountInfo" runat="server" Title="Account">
        <p>Account No <wx:EditBox ID="ebAccountNo" runat="server" Bind="Account.Number" ReadOnly="true" />
           Customer <wx:EditBox ID="ebCustomer" runat="server" Bind="Account.Customer" ReadOnly="true" /></p>
        <wxp:AddressControl ID="AddressControl1" runat="server">Address <wx:EditBox ID="ebAddress" runat="server" Bind="Account.Address.Street" ReadOnly="true" /></wxp:AddressControl>
    </wx:GroupArea>
    <wx:GroupArea ID="gaLogGrid" runat="server" Title="Budget Billing Plans">
        <wx:Grid ID="grdBillLookup" runat="server" Bind="BudgetBillingPlanCollection" KeyColumn="gcBudgetBillingPlanKey">
            <wx:GridColumn ID="gcBudgetBillingPlanKey" Bind="BudgetBillingPlan.BudgetBillingPlanKey" HideAlways="true" />
            <wx:GridColumn ID="gcBillType" Bind="BudgetBillingPlan.BillType.BillType" Caption="Bill Type" />
            <wx:GridColumn ID="gcPlan" Bind="BudgetBillingPlan.BudgetBillingPlanSetup.Code" Caption="Plan" />
            <wx:GridColumn ID="gcStatus" Bind="BudgetBillingPlan.Status" Caption="Status" />
            <wx:GridColumn ID="gcPlanStartDate" Bind="BudgetBillingPlan.PlanStartDate" Caption="Start Date" />
            <wx:GridColumn ID="gcPlanEndDate" Bind="BudgetBillingPlan.PlanEndDate" Caption="End Date" />
            <wx:GridColumn ID="gcNextSettlementDate" Bind="BudgetBillingPlan.NextSettlementDate" Caption="Next Settlement" />
            <wx:GridColumn ID="gcVarianceBalance" Bind="BudgetBillingPlan.PlanYearVarianceBalance" Caption="Variance" />
            <wx:GridColumn ID="gcVariancePercentage" Bind="BudgetBillingPlan.PlanYearVariancePercentage" Caption="Variance %" />
        </wx:Grid>
    </wx:GroupArea>
    <p><input type="button" value="Close" onclick="__doPostBack('wxrule','CloseModalView')" /></p>
</form>
</body>
</html>
