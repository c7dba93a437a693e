<%@ Control Language="C#" Inherits="Welririx.Billing.ConsumptionChartSwap" %>
<wx:GroupArea ID="gaConsumptionChart" runat="server">
    <%-- chtConsumption (ChartControl) is not in the framework. --%>
</wx:GroupArea>
