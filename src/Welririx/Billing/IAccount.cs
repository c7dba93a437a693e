/*
 * Declares the contract for a billing account. It covers the account's identity and dates, its
 * move-in, move-out and suspension state, its code-valued classifications and flags, and the
 * collections of records it owns. It also declares operations that toggle flags, move credit
 * between accounts or bill types, reconcile as of a date, and group work into named transactions.
 * Operations report through a Result, and several hand data back through out or ref parameters,
 * often DataTables.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A utility billing account: its customer, address, state, flags and the records that belong to it.</summary>
    public interface IAccount : IComponent
    {
        int AccountKey { get; set; }

        string Number { get; set; }

        string Customer { get; set; }

        string LegacyAccountNumber { get; }

        string Occupant { get; }

        string Status { get; set; }

        DateTime StatusDateTime { get; }

        DateTime OpenDate { get; }

        DateTime CloseDate { get; }

        DateTime InitiatedDateTime { get; }

        DateTime MoveInDate { get; }

        DateTime MoveOutDate { get; }

        MoveOutStatus MoveOutStatus { get; }

        MoveInExceptionType MoveInException { get; }

        string MoveInExceptionShortMessage { get; }

        MoveOutExceptionType MoveOutException { get; }

        DateTime BillingStatusDateTime { get; }

        FixedChargesFrequency Frequency { get; }

        IAddress Address { get; set; }

        IParcel Parcel { get; }

        IContactIdentity Identity { get; set; }

        IContactIdentity ResponsibleParty { get; }

        IAccountClass Class { get; }

        CodeValue AccountGroup { get; }

        CodeValue Subgroup { get; }

        CodeValue Area { get; }

        CodeValue BillPrintException { get; }

        CodeValue BillingCycle { get; }

        CodeValue BillingStatus { get; }

        CodeValue BusinessType { get; }

        CodeValue Responsibility { get; }

        CodeValue PenaltyExemption { get; }

        /// <summary>
        /// Settable alongside the bool IsDelinquencyExempt; nothing in the interface ties the two
        /// values together.
        /// </summary>
        CodeValue DelinquencyExempt { get; set; }

        /// <summary>
        /// Eight numbered code-valued slots, all read-only through this interface.
        /// </summary>
        CodeValue CharacterConsValue1 { get; }

        CodeValue CharacterConsValue2 { get; }

        CodeValue CharacterConsValue3 { get; }

        CodeValue CharacterConsValue4 { get; }

        CodeValue CharacterConsValue5 { get; }

        CodeValue CharacterConsValue6 { get; }

        CodeValue CharacterConsValue7 { get; }

        CodeValue CharacterConsValue8 { get; }

        decimal NumericConsValue1 { get; }

        decimal NumericConsValue2 { get; }

        decimal NumericConsValue3 { get; }

        decimal NumericConsValue4 { get; }

        decimal NumericConsValue5 { get; }

        decimal NumericConsValue6 { get; }

        decimal NumericConsValue7 { get; }

        decimal NumericConsValue8 { get; }

        IEmployee AssignedTo { get; }

        IEmployee SuspendBy { get; }

        DateTime SuspendDateTime { get; }

        IAccount TransferredTo { get; }

        IAccount MovedOutAccount { get; }

        bool IsBankrupt { get; }

        bool IsInDelinquency { get; }

        bool IsInCollections { get; }

        bool IsInLien { get; }

        bool IsSuspended { get; }

        bool IsTaxExempt { get; }

        bool IsPenaltyExempt { get; }

        bool IsPreselectedForBillRun { get; }

        bool IsPreselectedForInterimBill { get; }

        bool IsDelinquencyExempt { get; set; }

        bool IsExemptFromCollections { get; set; }

        bool IsExemptFromLien { get; set; }

        bool BudgetBillingDisallowed { get; set; }

        bool DoNotArrange { get; set; }

        bool DoNotDirectDebit { get; }

        bool IsAcceptChecks { get; set; }

        bool IsAllowCheckOverrides { get; set; }

        /// <summary>
        /// Typed as a string, not a bool, and read-only here; it changes through
        /// ToggleDoNotSendBillsFlag rather than a setter.
        /// </summary>
        string DoNotSendBills { get; }

        string DoNotSendNotices { get; }

        bool HasCredits { get; }

        bool HasDeposits { get; }

        bool HasPendingItems { get; }

        bool OnBudgetBilling { get; }

        bool IsEligibleForBudgetBilling { get; }

        bool IsAccountOnDirectDebit { get; }

        bool EligibleForTransferred { get; }

        bool ShowTradeWasteLinks { get; }

        bool ShowTradeWasteSamplesLink { get; }

        IAccountServiceCollection AccountServices { get; }

        IAccountContactCollection Contacts { get; }

        IResponsibleParty CurrentResponsibleParty { get; }

        IResponsiblePartyLogCollection ResponsiblePartyLogAccountKey { get; }

        ISendCopiesToCollection SendCopiesStrings { get; }

        ISendNoticesToCollection SendNoticesStrings { get; }

        IExternalAccountCollection ExternalAccounts { get; }

        IAccountAttachmentCollection BillingAttachments { get; }

        IAccountDelinquencyCollection AccountDelinquencys { get; }

        IBillCollection Bills { get; }

        IBudgetBillingPlanCollection BudgetBillingPlans { get; }

        ISuretyBondCollection SuretyBonds { get; }

        IRefundCollection Refunds { get; }

        /// <summary>
        /// Looks up a value by property name and returns it untyped, so the caller must cast the
        /// result.
        /// </summary>
        object GetProperty(string propertyName);

        /// <summary>
        /// Takes an address key as an argument instead of using this account's Address, and returns
        /// both limits through out parameters.
        /// </summary>
        Result GetMaxOwnersAndTenantsAtAddress(int addressKey, out int maxOwners, out int maxTenants);

        Result CreateCDRAccount();

        /// <summary>
        /// The Toggle methods take no target value, so read the matching property before calling to
        /// know which way the state will go.
        /// </summary>
        Result ToggleDoNotSendBillsFlag();

        Result ToggleDoNotSendNoticesFlag();

        Result TogglePreselectedForBillRunFlag();

        Result TogglePreselectedForInterimBillFlag();

        Result ToggleSuspendFromBillingState();

        Result ToggleTaxExemptState();

        Result TurnCreditFlagOff();

        /// <summary>
        /// Returns its table through an out parameter, so any table passed in is replaced; the
        /// overpayment and credit-adjustment reads below take ref tables instead.
        /// </summary>
        Result GetAccountUnappliedDepositsDetails(out DataTable unappliedDeposits);

        Result GetAccountUnappliedOverPaymentsDetails(ref DataTable overPayments);

        Result GetAccountUnappliedCreditAdjustmentDetails(ref DataTable creditAdjustments);

        /// <summary>
        /// The out flag is assigned on every normal return, so a caller can check it together with
        /// the Result.
        /// </summary>
        Result TransferCredit(DataTable credits, int targetAccountKey, int targetBillTypeKey, out bool foundTransferBalanceAdjType);

        /// <summary>
        /// Unlike TransferCredit, it takes no target account, only a target bill type.
        /// </summary>
        Result ReallocateCredit(DataTable credits, int targetBillTypeKey, out bool foundAdjLISetup);

        Result ReconcileAccount(DateTime asOf);

        Result ReconcileAccountByDefault(DateTime asOf);

        Result UnlinkTransferredToAccount();

        Result UnlinkTransferredFromAccount();

        Result ValidateAPAYAlertOnAccount();

        /// <summary>
        /// Begin, commit and rollback each take a name, so the caller passes the same name to close
        /// the transaction it opened.
        /// </summary>
        Result BeginTransaction(string name);

        Result CommitTransaction(string name);

        Result RollBackTransaction(string name);

        void SetDirty();
    }
}
