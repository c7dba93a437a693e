<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerAddress" %>
<%@ Register TagPrefix="wxp" Namespace="Welririx.Property" Assembly="Welririx.Billing" %>
<%-- The service address view; its review link is the Swap view's Button1 (OnClickReviewAddress). --%>
<wxp:AddressControl ID="AddressControl1" runat="server" Bind="ViewAccount.Address" />
