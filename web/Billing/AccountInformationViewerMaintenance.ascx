<%@ Control Language="C#" Inherits="Welririx.Billing.AccountInformationViewerMaintenance" %>
<wx:GroupArea ID="GBMaintAccount" runat="server" Title="Account">
<wx:TextTemplate ID="ttTransferredToAccount" runat="server" Template=" {0}"><wx:Label ID="ttTransferredToAccount_0" runat="server" Text="Link transferred-to account" ClickRuleId="OnClickLinkTransferredToAccount" /><wx:Label ID="ttTransferredToAccount_1" runat="server" Text="Unlink transferred-to account" ClickRuleId="OnClickUnlinkTransferredToAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttTransferredFromAccount" runat="server" Template=" {0}"><wx:Label ID="ttTransferredFromAccount_0" runat="server" Text="Link transferred-from account" ClickRuleId="OnClickLinkTransferredFromAccount" /><wx:Label ID="ttTransferredFromAccount_1" runat="server" Text="Unlink transferred-from account" ClickRuleId="OnClickUnlinkTransferredFromAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCloseThisAccountLink" runat="server" Template=" {0}"><wx:Label ID="ttCloseThisAccountLink_0" runat="server" Text="Close this account" ClickRuleId="OnClickMoveOutAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttMoveOutAccount" runat="server" Template=" {0}"><wx:Label ID="ttMoveOutAccount_0" runat="server" Text="Move out" ClickRuleId="OnClickMoveOutAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreateNewOwnerAccountForThisAddressLink" runat="server" Template=" {0}"><wx:Label ID="ttCreateNewOwnerAccountForThisAddressLink_0" runat="server" Text="Create new owner account for this address" ClickRuleId="OnCreateNewOwnerAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreateTenantAccountForThisAddressLink" runat="server" Template=" {0}"><wx:Label ID="ttCreateTenantAccountForThisAddressLink_0" runat="server" Text="Create new builder account for this address" ClickRuleId="OnCreateNewBuilderAccount" /></wx:TextTemplate>
<wx:TextTemplate ID="ttEditCustomTab" runat="server" Template=" {0}"><wx:Label ID="ttEditCustomTab_0" runat="server" Text="Edit custom tab" ClickRuleId="OnClickEditCustomTab" /></wx:TextTemplate>
<wx:TextTemplate ID="ttTaxExempt" runat="server" Template=" {0}"><wx:Label ID="ttTaxExempt_0" runat="server" Text="Set tax exempt" ClickRuleId="OnClickToggleTaxExemptState" /><wx:Label ID="ttTaxExempt_1" runat="server" Text="Remove tax exempt" ClickRuleId="OnClickToggleTaxExemptState" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintServices" runat="server" Title="Services">
<wx:TextTemplate ID="ttAddService" runat="server" Template=" {0}"><wx:Label ID="ttAddService_0" runat="server" Text="Add service" ClickRuleId="OnClickStartService" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewAllServices" runat="server" Template=" {0}"><wx:Label ID="ttViewAllServices_0" runat="server" Text="View all services" ClickRuleId="OnClickViewServices" /></wx:TextTemplate>
<wx:TextTemplate ID="ttStartNewServiceLink" runat="server" Template=" {0}"><wx:Label ID="ttStartNewServiceLink_0" runat="server" Text="Start new service" ClickRuleId="OnClickStartService" /></wx:TextTemplate>
<wx:TextTemplate ID="ttStopServiceLink" runat="server" Template=" {0}"><wx:Label ID="ttStopServiceLink_0" runat="server" Text="Stop service" ClickRuleId="OnClickViewServices" /></wx:TextTemplate>
<wx:TextTemplate ID="ttModifyServiceLink" runat="server" Template=" {0}"><wx:Label ID="ttModifyServiceLink_0" runat="server" Text="Modify service" ClickRuleId="OnClickViewServices" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAddTradeWaste" runat="server" Template=" {0}"><wx:Label ID="ttAddTradeWaste_0" runat="server" Text="Add trade waste" ClickRuleId="OnClickTradeWaste" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAddTradeWasteSample" runat="server" Template=" {0}"><wx:Label ID="ttAddTradeWasteSample_0" runat="server" Text="Add trade waste sample" ClickRuleId="OnClickTradeWasteSamples" /></wx:TextTemplate>
<wx:TextTemplate ID="viewAllTradeWastes" runat="server" Template=" {0}"><wx:Label ID="viewAllTradeWastes_0" runat="server" Text="View all trade wastes" ClickRuleId="OnClikViewAllTradeWaste" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintDelinquency" runat="server" Title="Delinquency">
<wx:Label ID="labelDelinquencyTxt" runat="server" Text="Delinquency" />
<wx:TextTemplate ID="ttSetDelinquencyPreferencesLink" runat="server" Template=" {0}"><wx:Label ID="ttSetDelinquencyPreferencesLink_0" runat="server" Text="Set delinquency preferences" ClickRuleId="OnClickToggleDelinquencyExemptState" /></wx:TextTemplate>
<%-- The delinquency actions (OnClick...DelinquencyAction) work on the row chosen in the delinquency tab's grid, from its
     Actions menu; these links open that tab as its header does. --%>
<wx:TextTemplate ID="ttDecrementDelinquencyLink" runat="server" Template=" {0}"><wx:Label ID="ttDecrementDelinquencyLink_0" runat="server" Text='<a href="javascript:__doPostBack(&#39;wxrule&#39;,&#39;Rule_swpDelinquency|tbDelinquency|tpAccountInfo&#39;)">Decrement delinquency</a>' /></wx:TextTemplate>
<wx:TextTemplate ID="ttHoldAtCurrentLevelLink" runat="server" Template=" {0}"><wx:Label ID="ttHoldAtCurrentLevelLink_0" runat="server" Text='<a href="javascript:__doPostBack(&#39;wxrule&#39;,&#39;Rule_swpDelinquency|tbDelinquency|tpAccountInfo&#39;)">Hold at current level</a>' /></wx:TextTemplate>
<wx:TextTemplate ID="ttGrantExtensionLink" runat="server" Template=" {0}"><wx:Label ID="ttGrantExtensionLink_0" runat="server" Text='<a href="javascript:__doPostBack(&#39;wxrule&#39;,&#39;Rule_swpDelinquency|tbDelinquency|tpAccountInfo&#39;)">Grant extension</a>' /></wx:TextTemplate>
<wx:TextTemplate ID="ttIncrementDelinquencyLink" runat="server" Template=" {0}"><wx:Label ID="ttIncrementDelinquencyLink_0" runat="server" Text='<a href="javascript:__doPostBack(&#39;wxrule&#39;,&#39;Rule_swpDelinquency|tbDelinquency|tpAccountInfo&#39;)">Increment delinquency</a>' /></wx:TextTemplate>
<wx:TextTemplate ID="ttResolveDelinquencyLink" runat="server" Template=" {0}"><wx:Label ID="ttResolveDelinquencyLink_0" runat="server" Text='<a href="javascript:__doPostBack(&#39;wxrule&#39;,&#39;Rule_swpDelinquency|tbDelinquency|tpAccountInfo&#39;)">Resolve delinquency</a>' /></wx:TextTemplate>
<wx:TextTemplate ID="ttRecordDelinquencyLink" runat="server" Template=" {0}"><wx:Label ID="ttRecordDelinquencyLink_0" runat="server" Text='<a href="javascript:__doPostBack(&#39;wxrule&#39;,&#39;Rule_swpDelinquency|tbDelinquency|tpAccountInfo&#39;)">Transfer delinquency</a>' /></wx:TextTemplate>
<wx:TextTemplate ID="ttDelinquencyExempt" runat="server" Template=" {0}"><wx:Label ID="ttDelinquencyExempt_0" runat="server" Text="Set delinquency exempt" ClickRuleId="OnClickToggleDelinquencyExemptState" /><wx:Label ID="ttDelinquencyExempt_1" runat="server" Text="Remove delinquency exempt" ClickRuleId="OnClickToggleDelinquencyExemptState" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCollectionsExempt" runat="server" Template=" {0}"><wx:Label ID="ttCollectionsExempt_0" runat="server" Text="Set collections exempt" ClickRuleId="OnClickToggleCollectionsExemptState" /><wx:Label ID="ttCollectionsExempt_1" runat="server" Text="Remove collections exempt" ClickRuleId="OnClickToggleCollectionsExemptState" /></wx:TextTemplate>
<wx:TextTemplate ID="ttLienExempt" runat="server" Template=" {0}"><wx:Label ID="ttLienExempt_0" runat="server" Text="Set lien exempt" ClickRuleId="OnClickToggleLienExemptState" /><wx:Label ID="ttLienExempt_1" runat="server" Text="Remove lien exempt" ClickRuleId="OnClickToggleLienExemptState" /></wx:TextTemplate>
<wx:TextTemplate ID="ttPenalizeAccount" runat="server" Template=" {0}"><wx:Label ID="ttPenalizeAccount_0" runat="server" Text="Penalize account" ClickRuleId="OnClickPenalizeAccount" /><wx:Label ID="ttPenalizeAccount_1" runat="server" Text="Remove penalty exemption" ClickRuleId="OnClickPenaltyExemption" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSetPenaltyExemption" runat="server" Template=" {0}"><wx:Label ID="ttSetPenaltyExemption_0" runat="server" Text="Set penalty exemption" ClickRuleId="OnClickPenaltyExemption" /></wx:TextTemplate>
<wx:TextTemplate ID="ttProjectPenalty" runat="server" Template=" {0}"><wx:Label ID="ttProjectPenalty_0" runat="server" Text="Project penalty" ClickRuleId="OnClickProjectPenalty" /></wx:TextTemplate>
<wx:TextTemplate ID="ttRecordBankruptcy" runat="server" Template=" {0}"><wx:Label ID="ttRecordBankruptcy_0" runat="server" Text="Record bankruptcy" ClickRuleId="OnClickRecordBankruptcy" /><wx:Label ID="ttRecordBankruptcy_1" runat="server" Text="View bankruptcy" ClickRuleId="OnClickRecordBankruptcy" /></wx:TextTemplate>
<wx:Label ID="labelPaymentArrangementsTxt" runat="server" Text="Payment arrangements" />
<wx:TextTemplate ID="ttDoNotAllowArrangements" runat="server" Template=" {0}"><wx:Label ID="ttDoNotAllowArrangements_0" runat="server" Text="Do not allow arrangements" ClickRuleId="OnClickDoNotAllowArrangements" /><wx:Label ID="ttDoNotAllowArrangements_1" runat="server" Text="Allow arrangements" ClickRuleId="OnClickAllowArrangements" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSetPaymentArrangementPreferencesLink" runat="server" Template=" {0}"><wx:Label ID="ttSetPaymentArrangementPreferencesLink_0" runat="server" Text="Payment arrangement history" ClickRuleId="OnClickViewPaymentArrangementHistory" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreatePaymentArrangementLink" runat="server" Template=" {0}"><wx:Label ID="ttCreatePaymentArrangementLink_0" runat="server" Text="Create payment arrangement" ClickRuleId="OnClickCreatePaymentArrangement" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreatePaymtArrangmt" runat="server" Template=" {0}"><wx:Label ID="ttCreatePaymtArrangmt_0" runat="server" Text="Create payment arrangement" ClickRuleId="OnClickCreatePaymentArrangement" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewPAHistory" runat="server" Template=" {0}"><wx:Label ID="ttViewPAHistory_0" runat="server" Text="View payment arrangement history" ClickRuleId="OnClickViewPaymentArrangementHistory" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintContacts" runat="server" Title="Contacts">
<wx:TextTemplate ID="ttSpecifyWhichContactsReceiveBillsLink" runat="server" Template=" {0}"><wx:Label ID="ttSpecifyWhichContactsReceiveBillsLink_0" runat="server" Text="Account contacts" ClickRuleId="OnClickLaunchAccountContactsInfo" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintBills" runat="server" Title="Bills">
<wx:TextTemplate ID="ttSendBills" runat="server" Template=" {0}"><wx:Label ID="ttSendBills_0" runat="server" Text="Do not send bills" ClickRuleId="OnClickToggleSendBillsFlag" /><wx:Label ID="ttSendBills_1" runat="server" Text="Send bills" ClickRuleId="OnClickToggleSendBillsFlag" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSendNotices" runat="server" Template=" {0}"><wx:Label ID="ttSendNotices_0" runat="server" Text="Do not send notices" ClickRuleId="OnClickToggleSendNoticesFlag" /><wx:Label ID="ttSendNotices_1" runat="server" Text="Send notices" ClickRuleId="OnClickToggleSendNoticesFlag" /></wx:TextTemplate>
<wx:TextTemplate ID="ttPreselect" runat="server" Template=" {0}"><wx:Label ID="ttPreselect_0" runat="server" Text="Preselect for bill run" ClickRuleId="OnClickTogglePreselectFlag" /><wx:Label ID="ttPreselect_1" runat="server" Text="Remove bill run preselection" ClickRuleId="OnClickTogglePreselectFlag" /></wx:TextTemplate>
<wx:TextTemplate ID="ttPreselectForInterimBill" runat="server" Template=" {0}"><wx:Label ID="ttPreselectForInterimBill_0" runat="server" Text="Preselect for interim bill" ClickRuleId="OnClickTogglePreselectInterimFlag" /><wx:Label ID="ttPreselectForInterimBill_1" runat="server" Text="Remove interim bill preselection" ClickRuleId="OnClickTogglePreselectInterimFlag" /></wx:TextTemplate>
<wx:TextTemplate ID="interimbill" runat="server" Template=" {0}"><wx:Label ID="interimbill_0" runat="server" Text="Generate interim bill" ClickRuleId="OnClickGenerateInterimBill" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCancelReBill" runat="server" Template=" {0}"><wx:Label ID="ttCancelReBill_0" runat="server" Text="Cancel / rebill" ClickRuleId="OnClickCancelRebill" /></wx:TextTemplate>
<wx:TextTemplate ID="ttCreateBillMessage" runat="server" Template=" {0}"><wx:Label ID="ttCreateBillMessage_0" runat="server" Text="Create bill message" ClickRuleId="OnClickCreateBillMessage" /></wx:TextTemplate>
<wx:TextTemplate ID="ttDeleteBillLink" runat="server" Template=" {0}"><wx:Label ID="ttDeleteBillLink_0" runat="server" Text="Cancel / rebill" ClickRuleId="OnClickCancelRebill" /></wx:TextTemplate>
<wx:TextTemplate ID="viewBills" runat="server" Template=" {0}"><wx:Label ID="viewBills_0" runat="server" Text="View all bills" ClickRuleId="OnClickViewBills" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSuspendAccountFromBilling" runat="server" Template=" {0}"><wx:Label ID="ttSuspendAccountFromBilling_0" runat="server" Text="Suspend from billing" ClickRuleId="OnClickToggleSuspendFromBillingState" /><wx:Label ID="ttSuspendAccountFromBilling_1" runat="server" Text="Unsuspend from billing" ClickRuleId="OnClickToggleSuspendFromBillingState" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintPayments" runat="server" Title="Payments and credits">
<wx:TextTemplate ID="ttReceivePaymentLink" runat="server" Template=" {0}"><wx:Label ID="ttReceivePaymentLink_0" runat="server" Text="Receive payment" ClickRuleId="OnClickReceivePayment" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAcceptCheck" runat="server" Template=" {0}"><wx:Label ID="ttAcceptCheck_0" runat="server" Text="Do not accept checks" ClickRuleId="OnClickDoNotAcceptCheck" /><wx:Label ID="ttAcceptCheck_1" runat="server" Text="Accept checks" ClickRuleId="OnClickAcceptCheck" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAllowCheckOverride" runat="server" Template=" {0}"><wx:Label ID="ttAllowCheckOverride_0" runat="server" Text="Do not allow check overrides" ClickRuleId="OnClickDoNotAllowCheckOverride" /><wx:Label ID="ttAllowCheckOverride_1" runat="server" Text="Allow check overrides" ClickRuleId="OnClickAllowCheckOverride" /></wx:TextTemplate>
<wx:TextTemplate ID="ttTransferCredit" runat="server" Template=" {0}"><wx:Label ID="ttTransferCredit_0" runat="server" Text="Transfer credits" ClickRuleId="OnClickTransferCredits" /></wx:TextTemplate>
<wx:TextTemplate ID="ttReallocateCredit" runat="server" Template=" {0}"><wx:Label ID="ttReallocateCredit_0" runat="server" Text="Reallocate credits" ClickRuleId="OnClickReallocateCredits" /></wx:TextTemplate>
<wx:TextTemplate ID="ttRefundCredits" runat="server" Template=" {0}"><wx:Label ID="ttRefundCredits_0" runat="server" Text="Refund credits" ClickRuleId="OnClickRefundCredits" /></wx:TextTemplate>
<wx:TextTemplate ID="ttReconcile" runat="server" Template=" {0}"><wx:Label ID="ttReconcile_0" runat="server" Text="Reconcile account" ClickRuleId="OnClickReconcileAccount" /></wx:TextTemplate>
<wx:Label ID="lblTransferBalance" runat="server" Text="Balance" />
<wx:TextTemplate ID="ttTransferBalance" runat="server" Template=" {0}"><wx:Label ID="ttTransferBalance_0" runat="server" Text="Transfer balance" ClickRuleId="OnClickTransferBalance" /></wx:TextTemplate>
<wx:TextTemplate ID="ttApplyDeposits" runat="server" Template=" {0}"><wx:Label ID="ttApplyDeposits_0" runat="server" Text="Apply deposits" ClickRuleId="OnClickApplyDeposit" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintAdjustments" runat="server" Title="Adjustments and charges">
<wx:TextTemplate ID="ttAddAccountLevelAdjustmentLink" runat="server" Template=" {0}"><wx:Label ID="ttAddAccountLevelAdjustmentLink_0" runat="server" Text="Add account level adjustment" ClickRuleId="OnAddAccountLevelAdjustment" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAddAdjustmentPackage" runat="server" Template=" {0}"><wx:Label ID="ttAddAdjustmentPackage_0" runat="server" Text="Add adjustment package" ClickRuleId="OnAddAdjustmentPackage" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAddDepositAdjustment" runat="server" Template=" {0}"><wx:Label ID="ttAddDepositAdjustment_0" runat="server" Text="Add deposit adjustment" ClickRuleId="OnAddAccountLevelDepositAdjustment" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAddDepositCharge" runat="server" Template=" {0}"><wx:Label ID="ttAddDepositCharge_0" runat="server" Text="Add deposit charge" ClickRuleId="OnAddDepositCharge" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewDepositCharges" runat="server" Template=" {0}"><wx:Label ID="ttViewDepositCharges_0" runat="server" Text="View deposit charges" ClickRuleId="OnViewAllDepositCharges" /></wx:TextTemplate>
<wx:TextTemplate ID="ttViewDepositTransaction" runat="server" Template=" {0}"><wx:Label ID="ttViewDepositTransaction_0" runat="server" Text="View deposit transactions" ClickRuleId="OnViewAllDepositTransactions" /></wx:TextTemplate>
<wx:TextTemplate ID="ttAddOneOffCharge" runat="server" Template=" {0}"><wx:Label ID="ttAddOneOffCharge_0" runat="server" Text="Add one-off charge" ClickRuleId="OnAddOneoffCharge" /></wx:TextTemplate>
<wx:TextTemplate ID="viewOneOffCharges" runat="server" Template=" {0}"><wx:Label ID="viewOneOffCharges_0" runat="server" Text="View one-off charges" ClickRuleId="OnViewAllOneOffCharges" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintServiceCharges" runat="server" Title="Service charges">
<wx:TextTemplate ID="ttAddServiceChargeLink" runat="server" Template=" {0}"><wx:Label ID="ttAddServiceChargeLink_0" runat="server" Text="Add one-off charge" ClickRuleId="OnAddOneoffCharge" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintBudgetBilling" runat="server" Title="Budget billing">
<wx:TextTemplate ID="ttBudgetBillingEligibility" runat="server" Template=" {0}"><wx:Label ID="ttBudgetBillingEligibility_0" runat="server" Text="Revoke budget billing eligibility" ClickRuleId="OnClickRevokeRestoreBudgetBillingEligibility" /><wx:Label ID="ttBudgetBillingEligibility_1" runat="server" Text="Restore budget billing eligibility" ClickRuleId="OnClickRevokeRestoreBudgetBillingEligibility" /></wx:TextTemplate>
<wx:TextTemplate ID="ttBudgetBillingSignup" runat="server" Template=" {0}"><wx:Label ID="ttBudgetBillingSignup_0" runat="server" Text="Sign up for budget billing" ClickRuleId="OnClickBudgetBillingSignup" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSetBudgetBillingPreferencesLink" runat="server" Template=" {0}"><wx:Label ID="ttSetBudgetBillingPreferencesLink_0" runat="server" Text="Budget billing history" ClickRuleId="OnClickViewBudgetBillingHistory" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSignupForBudgetBillingLink" runat="server" Template=" {0}"><wx:Label ID="ttSignupForBudgetBillingLink_0" runat="server" Text="Sign up for budget billing" ClickRuleId="OnClickBudgetBillingSignup" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintDirectDebit" runat="server" Title="Direct debit">
<wx:TextTemplate ID="ttSignupForDirectDebitLink" runat="server" Template=" {0}"><wx:Label ID="ttSignupForDirectDebitLink_0" runat="server" Text="Sign up for direct debit" ClickRuleId="OnSignupForDirectDebit" /><wx:Label ID="ttSignupForDirectDebitLink_1" runat="server" Text="Update direct debit" ClickRuleId="OnSignupForDirectDebit" /><wx:Label ID="ttSignupForDirectDebitLink_2" runat="server" Text="View direct debit" ClickRuleId="OnViewDirectDebitInfo" /></wx:TextTemplate>
<wx:TextTemplate ID="ttSetDirectDebitPreferencesLink" runat="server" Template=" {0}"><wx:Label ID="ttSetDirectDebitPreferencesLink_0" runat="server" Text="Direct debit details" ClickRuleId="OnViewDirectDebitInfo" /></wx:TextTemplate>
<wx:TextTemplate ID="ttUpdateDirectDebitLink" runat="server" Template=" {0}"><wx:Label ID="ttUpdateDirectDebitLink_0" runat="server" Text="Update direct debit" ClickRuleId="OnSignupForDirectDebit" /></wx:TextTemplate>
<wx:Label ID="labelViewDirectDebitInfoTxt" runat="server" Text="Direct debit:" /> <wx:Label ID="labelViewDirectDebitInfo" runat="server" Text="View" ClickRuleId="OnViewDirectDebitInfo" />
</wx:GroupArea>
<wx:GroupArea ID="GBMaintServiceRequests" runat="server" Title="Service requests">
<wx:TextTemplate ID="ttCreateServiceRequestLink" runat="server" Template=" {0}"><wx:Label ID="ttCreateServiceRequestLink_0" runat="server" Text="Create service request" ClickRuleId="OnCreateServiceRequest" /></wx:TextTemplate>
<wx:TextTemplate ID="ttReviewResolvedSRsLink" runat="server" Template=" {0}"><wx:Label ID="ttReviewResolvedSRsLink_0" runat="server" Text="Review resolved service requests" ClickRuleId="OnClickViewResolvedSRs" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintAlerts" runat="server" Title="Alerts">
<wx:TextTemplate ID="ttReviewAlertsLink" runat="server" Template=" {0}"><wx:Label ID="ttReviewAlertsLink_0" runat="server" Text="Review alerts" ClickRuleId="OnClickViewAccountAlerts" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintLog" runat="server" Title="Log">
<wx:TextTemplate ID="ttReviewLogEntriesLink" runat="server" Template=" {0}"><wx:Label ID="ttReviewLogEntriesLink_0" runat="server" Text="Review log entries" ClickRuleId="OnClickViewLogs" /></wx:TextTemplate>
</wx:GroupArea>
<wx:GroupArea ID="GBMaintComments" runat="server" Title="Comments">
<wx:TextTemplate ID="ttReviewCommentsLink" runat="server" Template=" {0}"><wx:Label ID="ttReviewCommentsLink_0" runat="server" Text="Add log entry" ClickRuleId="OnClickAddLog" /></wx:TextTemplate>
</wx:GroupArea>
