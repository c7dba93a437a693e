<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<p>No account matches the search.</p>
<wx:TextTemplate ID="ttCreateAccountAtAddress" runat="server" Template="{0}" Visible="false"><wx:Label ID="lblCreateAccountAtAddress" runat="server" Text="New owner account" ClickRuleId="OnCreateNewOwnerAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreateBuilderAccountAtAddress" runat="server" Template="{0}" Visible="false"><wx:Label ID="lblCreateBuilderAccountAtAddress" runat="server" Text="New builder account" ClickRuleId="OnCreateNewBuilderAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreateAccountAtIdentity" runat="server" Template="{0}" Visible="false"><wx:Label ID="lblCreateAccountAtIdentity" runat="server" Text="New account for this owner" ClickRuleId="OnClickCreateIdentityAccount" /></wx:TextTemplate>
