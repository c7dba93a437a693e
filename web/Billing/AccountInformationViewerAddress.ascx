<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerAddress" %>
<%-- The service address view; its review link is the Swap view's Button1 (OnClickReviewAddress). --%>
