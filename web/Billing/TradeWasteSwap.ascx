<%@ Control Language="C#" Inherits="Welririx.Billing.TradeWasteSwap" %>
<wx:GroupArea ID="gaTradeWaste" runat="server" Title="Trade Waste">
<wx:TextTemplate ID="ttViewAllUTradeWasteLink" runat="server" Template="{0}"><wx:Label ID="ttViewAllUTradeWasteLink_0" runat="server" Text="View all trade wastes" ClickRuleId="OnClikViewAllTradeWaste" /></wx:TextTemplate>
</wx:GroupArea>
