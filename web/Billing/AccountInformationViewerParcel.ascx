<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerParcel" %>
<wx:Label ID="lblZoomParcel" runat="server" Text="Review parcel" ClickRuleId="OnZoomParcel" />
