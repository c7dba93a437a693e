<%@ Control Language="C#" Inherits="Welririx.Billing.RefundTransactionSwap" %>
<%-- Refund transactions; the viewer builds the content at run time. --%>
