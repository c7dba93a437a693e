<%@ Control Language="C#" Inherits="Welririx.Billing.ConsumptionChartSwap" %>
<wx:GroupArea ID="gaConsumptionChart" runat="server">
    <wx:ChartControl ID="chtConsumption" runat="server" />
</wx:GroupArea>
