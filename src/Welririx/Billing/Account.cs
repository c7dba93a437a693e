using System;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Security;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.Billing
{
    /// <summary>A utility billing account: its customer, address, state, flags and the records that belong to it.</summary>
    public class Account : BusinessComponent, IAccount
    {
        /// <summary>The code of the account alert that marks an account paid by automatic payment.</summary>
        public const string AutomaticPaymentAlertCode = "APAY";

        /// <summary>The result code of ValidateAPAYAlertOnAccount when the account pays automatically.</summary>
        public const long AutomaticPaymentAlertFound = 4425963L;

        public int AccountKey { get { return PrimaryKey; } set { PrimaryKey = value; } }

        public string Number { get { return Get<string>(); } set { Set(value); } }

        public string Customer { get { return Get<string>(); } set { Set(value); } }

        public string LegacyAccountNumber { get { return Get<string>(); } set { Set(value); } }

        /// <summary>Who occupies the address under the account: owner, tenant or builder.</summary>
        public string Occupant { get { return Get<string>(); } set { Set(value); } }

        public string Status { get { return Get<string>(); } set { Set(value); } }

        public DateTime StatusDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime OpenDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime CloseDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime InitiatedDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime MoveInDate { get { return Get<DateTime>(); } set { Set(value); } }

        public DateTime MoveOutDate { get { return Get<DateTime>(); } set { Set(value); } }

        public MoveOutStatus MoveOutStatus { get { return EnumColumn.Parse<MoveOutStatus>(Get<string>()); } set { Set(value.ToString()); } }

        public MoveInExceptionType MoveInException { get { return EnumColumn.Parse<MoveInExceptionType>(Get<string>()); } set { Set(value.ToString()); } }

        public MoveOutExceptionType MoveOutException { get { return EnumColumn.Parse<MoveOutExceptionType>(Get<string>()); } set { Set(value.ToString()); } }

        /// <summary>A short text of why the move in did not complete; "" when it did.</summary>
        public string MoveInExceptionShortMessage
        {
            get
            {
                switch (MoveInException)
                {
                    case MoveInExceptionType.NoMoveInMeterReadingFound:
                        return "Not moved in - Move in meter reading not found";
                    case MoveInExceptionType.AdminHold:
                        return "Not moved in due to administrative hold";
                    default:
                        return "";
                }
            }
        }

        public DateTime BillingStatusDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        public FixedChargesFrequency Frequency { get { return EnumColumn.Parse<FixedChargesFrequency>(Get<string>()); } set { Set(value.ToString()); } }

        public IAddress Address { get { return Ref<Address>(); } set { SetRef(value); } }

        public IParcel Parcel { get { return Ref<Parcel>(); } set { SetRef(value); } }

        /// <summary>The identity of the account's owner.</summary>
        public IContactIdentity Identity { get { return Ref<ContactIdentity>(); } set { SetRef(value); } }

        public IContactIdentity ResponsibleParty { get { return Ref<ContactIdentity>(); } set { SetRef(value); } }

        public IAccountClass Class { get { return Ref<AccountClass>(); } set { SetRef(value); } }

        public CodeValue AccountGroup { get { return Code("AccountGroup"); } }

        public CodeValue Subgroup { get { return Code("Subgroup"); } }

        public CodeValue Area { get { return Code("Area"); } }

        public CodeValue BillPrintException { get { return Code("BillPrintException"); } }

        public CodeValue BillingCycle { get { return Code("BillingCycle"); } }

        public CodeValue BillingStatus { get { return Code("BillingStatus"); } }

        public CodeValue BusinessType { get { return Code("BusinessType"); } }

        public CodeValue Responsibility { get { return Code("Responsibility"); } }

        public CodeValue PenaltyExemption { get { return Code("PenaltyExemption"); } }

        public CodeValue DelinquencyExempt
        {
            get { return Code("DelinquencyExempt"); }
            set { Set(value != null ? value.Code : null); }
        }

        public CodeValue CharacterConsValue1 { get { return Code("CharacterConsValue1"); } }

        public CodeValue CharacterConsValue2 { get { return Code("CharacterConsValue2"); } }

        public CodeValue CharacterConsValue3 { get { return Code("CharacterConsValue3"); } }

        public CodeValue CharacterConsValue4 { get { return Code("CharacterConsValue4"); } }

        public CodeValue CharacterConsValue5 { get { return Code("CharacterConsValue5"); } }

        public CodeValue CharacterConsValue6 { get { return Code("CharacterConsValue6"); } }

        public CodeValue CharacterConsValue7 { get { return Code("CharacterConsValue7"); } }

        public CodeValue CharacterConsValue8 { get { return Code("CharacterConsValue8"); } }

        public decimal NumericConsValue1 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue2 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue3 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue4 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue5 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue6 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue7 { get { return Get<decimal>(); } set { Set(value); } }

        public decimal NumericConsValue8 { get { return Get<decimal>(); } set { Set(value); } }

        public IEmployee AssignedTo { get { return Ref<Employee>(); } set { SetRef(value); } }

        public IEmployee SuspendBy { get { return Ref<Employee>(); } set { SetRef(value); } }

        public DateTime SuspendDateTime { get { return Get<DateTime>(); } set { Set(value); } }

        /// <summary>The account that this one was transferred to.</summary>
        public IAccount TransferredTo { get { return Ref<Account>(); } set { SetRef(value); } }

        /// <summary>The account that was transferred to this one.</summary>
        public IAccount MovedOutAccount { get { return Ref<Account>(); } set { SetRef(value); } }

        public bool IsBankrupt { get { return Get<string>() == "Y"; } set { Set(value ? "Y" : "N"); } }

        public bool IsInDelinquency { get { return Get<string>() == "Y"; } set { Set(value ? "Y" : "N"); } }

        public bool IsInCollections { get { return Get<string>() == "Y"; } set { Set(value ? "Y" : "N"); } }

        public bool IsInLien { get { return Get<string>() == "Y"; } set { Set(value ? "Y" : "N"); } }

        public bool IsSuspended { get { return Get<bool>(); } set { Set(value); } }

        public bool IsTaxExempt { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>An account is exempt from penalties while it has a penalty exemption code.</summary>
        public bool IsPenaltyExempt { get { return PenaltyExemption.Code.Trim().Length > 0; } }

        public bool IsPreselectedForBillRun { get { return Get<bool>(); } set { Set(value); } }

        public bool IsPreselectedForInterimBill { get { return Get<bool>(); } set { Set(value); } }

        public bool IsDelinquencyExempt { get { return Get<bool>(); } set { Set(value); } }

        public bool IsExemptFromCollections { get { return Get<bool>(); } set { Set(value); } }

        public bool IsExemptFromLien { get { return Get<bool>(); } set { Set(value); } }

        public bool BudgetBillingDisallowed { get { return Get<bool>(); } set { Set(value); } }

        public bool DoNotArrange { get { return Get<bool>(); } set { Set(value); } }

        public bool DoNotDirectDebit { get { return Get<bool>(); } set { Set(value); } }

        public bool IsAcceptChecks { get { return Get<bool>(); } set { Set(value); } }

        public bool IsAllowCheckOverrides { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>"Y" when bills are not sent for the account, else "N" or "".</summary>
        public string DoNotSendBills { get { return Get<string>(); } set { Set(value); } }

        /// <summary>"Y" when notices are not sent for the account, else "N" or "".</summary>
        public string DoNotSendNotices { get { return Get<string>(); } set { Set(value); } }

        /// <summary>The credit flag: set while the account holds credits not yet applied.</summary>
        public bool HasCredits { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>The account has deposit transactions.</summary>
        public bool HasDeposits { get { return DepositTransactions.Count > 0; } }

        private DepositTransactionCollection DepositTransactions { get { return Children<DepositTransactionCollection>("Account"); } }

        /// <summary>The account has line items not yet on a bill, which an interim bill would bill.</summary>
        public bool HasPendingItems
        {
            get
            {
                LineItemCollection items = new LineItemCollection();
                items.Load(BillingQuery.Where(BillingQuery.Is("LineItem.Account", AccountKey), BillingQuery.Is("LineItem.Bill", null)));
                return items.Count > 0;
            }
        }

        /// <summary>The account is on budget billing while it has a plan that has not expired.</summary>
        public bool OnBudgetBilling
        {
            get { return BudgetBillingPlans.Any(p => p.Status != BudgetBillingPlanStatus.Expired); }
        }

        /// <summary>An open or active account that is not on budget billing and not barred from it.</summary>
        public bool IsEligibleForBudgetBilling
        {
            get { return (Status == AccountStatus.Active || Status == AccountStatus.Open) && !BudgetBillingDisallowed && !OnBudgetBilling; }
        }

        /// <summary>The account has a direct debit that is in force today.</summary>
        public bool IsAccountOnDirectDebit
        {
            get
            {
                AccountDirectDebitCollection directDebits = new AccountDirectDebitCollection();
                directDebits.LoadAccountDirectDebit(AccountKey);
                return directDebits.Count > 0;
            }
        }

        /// <summary>Only an account that has ended (final or closed) can be linked to the account it was transferred to.</summary>
        public bool EligibleForTransferred
        {
            get { return Status == AccountStatus.Final || Status == AccountStatus.Closed; }
        }

        /// <summary>Trade waste can be added to accounts whose class allows it.</summary>
        public bool ShowTradeWasteLinks { get { return Class.AllowTradeWaste; } }

        /// <summary>Samples can be added once the account has trade waste.</summary>
        public bool ShowTradeWasteSamplesLink { get { return ShowTradeWasteLinks && TradeWastes.Count > 0; } }

        private AccountTradeWasteCollection TradeWastes { get { return Children<AccountTradeWasteCollection>("Account"); } }

        public IAccountServiceCollection AccountServices { get { return Children<AccountServiceCollection>("Account"); } }

        public IAccountContactCollection Contacts { get { return Children<AccountContactCollection>("Account"); } }

        /// <summary>The responsible party of the account in force today.</summary>
        public IResponsibleParty CurrentResponsibleParty
        {
            get
            {
                ResponsiblePartyCollection parties = new ResponsiblePartyCollection();
                parties.GetResponsiblePartyForAccount(AccountKey);
                return parties.FirstOrDefault(p => p.EffectiveDate <= ServerApplication.GetDateToday()) ?? new ResponsibleParty();
            }
        }

        public IResponsiblePartyLogCollection ResponsiblePartyLogAccountKey { get { return Children<ResponsiblePartyLogCollection>("Account"); } }

        public ISendCopiesToCollection SendCopiesStrings { get { return Children<SendCopiesToCollection>("Account"); } }

        public ISendNoticesToCollection SendNoticesStrings { get { return Children<SendNoticesToCollection>("Account"); } }

        public IExternalAccountCollection ExternalAccounts { get { return Children<ExternalAccountCollection>("Account"); } }

        public IAccountAttachmentCollection BillingAttachments { get { return Children<AccountAttachmentCollection>("Account"); } }

        public IAccountDelinquencyCollection AccountDelinquencys { get { return Children<AccountDelinquencyCollection>("Account"); } }

        public IBillCollection Bills { get { return Children<BillCollection>("Account"); } }

        /// <summary>What is unpaid of the bills not yet delinquent (the viewer's header shows it).</summary>
        public decimal CurrentBalance
        {
            get { return Bills.Where(b => !b.IsDelinquent).Sum(b => b.CurrentUnpaidAmount(false)); }
        }

        /// <summary>What is unpaid of the bills past their delinquent date.</summary>
        public decimal DelinquentBalance
        {
            get { return Bills.Where(b => b.IsDelinquent).Sum(b => b.CurrentUnpaidAmount(false)); }
        }

        public decimal TotalBalance
        {
            get { return CurrentBalance + DelinquentBalance; }
        }

        public IBudgetBillingPlanCollection BudgetBillingPlans { get { return Children<BudgetBillingPlanCollection>("Account"); } }

        public ISuretyBondCollection SuretyBonds { get { return Children<SuretyBondCollection>("Account"); } }

        public IRefundCollection Refunds { get { return Children<RefundCollection>("Account"); } }

        private CodeValue Code(string column)
        {
            return new CodeValue(column, () => Get<string>(column), v => Set(v, column));
        }

        /// <summary>The value of the account's property of that name.</summary>
        public object GetProperty(string propertyName)
        {
            return GetType().GetProperty(propertyName).GetValue(this, null);
        }

        /// <summary>How many owner and tenant accounts the address can hold at once.</summary>
        public Result GetMaxOwnersAndTenantsAtAddress(int addressKey, out int maxOwners, out int maxTenants)
        {
            Address address = new Address { AddressKey = addressKey };
            Result result = address.LoadByKey();
            maxOwners = address.IsUnset("MaxOwners", address.MaxOwners) ? 1 : address.MaxOwners;
            maxTenants = address.MaxTenants;
            return result;
        }

        /// <summary>Creates the account as a new row, opened today; it is numbered by its key when it has no number.</summary>
        public Result CreateCDRAccount()
        {
            AccountKey = NullDefault.IntDefault;
            OpenDate = ServerApplication.GetDateToday();
            StatusDateTime = ServerApplication.GetDateNow();
            bool numbered = Number.Length > 0;
            if (!numbered)
                Number = "";
            Result result = BeginTransaction("CreateCDRAccount");
            result += Update();
            if (result.IsSuccess && !numbered)
            {
                Number = AccountKey.ToString();
                result += Update();
            }
            result += result.IsSuccess ? CommitTransaction("CreateCDRAccount") : RollBackTransaction("CreateCDRAccount");
            return result;
        }

        public Result ToggleDoNotSendBillsFlag()
        {
            DoNotSendBills = DoNotSendBills == "Y" ? "N" : "Y";
            return Update();
        }

        public Result ToggleDoNotSendNoticesFlag()
        {
            DoNotSendNotices = DoNotSendNotices == "Y" ? "N" : "Y";
            return Update();
        }

        public Result TogglePreselectedForBillRunFlag()
        {
            IsPreselectedForBillRun = !IsPreselectedForBillRun;
            return Update();
        }

        public Result TogglePreselectedForInterimBillFlag()
        {
            IsPreselectedForInterimBill = !IsPreselectedForInterimBill;
            return Update();
        }

        /// <summary>Suspends the account from billing, noting when and by whom, or lifts the suspension.</summary>
        public Result ToggleSuspendFromBillingState()
        {
            IsSuspended = !IsSuspended;
            if (IsSuspended)
            {
                SuspendDateTime = ServerApplication.GetDateNow();
                SuspendBy = SignedInEmployee();
            }
            else
            {
                SuspendDateTime = NullDefault.DateTimeDefault;
                SuspendBy = null;
            }
            return Update();
        }

        private static IEmployee SignedInEmployee()
        {
            EmployeeCollection employees = new EmployeeCollection { EmployeeID = SignedInUser.Current.Name };
            employees.Load();
            return employees.Count > 0 ? employees[0] : null;
        }

        public Result ToggleTaxExemptState()
        {
            IsTaxExempt = !IsTaxExempt;
            return Update();
        }

        public Result TurnCreditFlagOff()
        {
            HasCredits = false;
            return Update();
        }

        /// <summary>The account's deposit transactions (TransactionAmount and the rest), which net to the deposit it holds.</summary>
        public Result GetAccountUnappliedDepositsDetails(out DataTable unappliedDeposits)
        {
            unappliedDeposits = new DataTable();
            unappliedDeposits.Columns.Add("DepositTransactionKey", typeof(int));
            unappliedDeposits.Columns.Add("DepositTransactionNumber", typeof(long));
            unappliedDeposits.Columns.Add("TransactionDateTime", typeof(DateTime));
            unappliedDeposits.Columns.Add("TransactionAmount", typeof(decimal));
            foreach (DepositTransaction transaction in DepositTransactions)
                unappliedDeposits.Rows.Add(transaction.PrimaryKey, transaction.DepositTransactionNumber, transaction.TransactionDateTime, transaction.TransactionAmount);
            return Result.Success;
        }

        /// <summary>The account's overpaid bills: ParentTransNo (the bill key), BillTypeKey, BillType, CreditType and AvailableAmount (negative).</summary>
        public Result GetAccountUnappliedOverPaymentsDetails(ref DataTable overPayments)
        {
            overPayments = new AccountCredits(AccountKey).OverPayments();
            return Result.Success;
        }

        /// <summary>The account's credit adjustments not yet billed, in the columns of GetAccountUnappliedOverPaymentsDetails.</summary>
        public Result GetAccountUnappliedCreditAdjustmentDetails(ref DataTable creditAdjustments)
        {
            creditAdjustments = new AccountCredits(AccountKey).CreditAdjustmentDetails();
            return Result.Success;
        }

        /// <summary>Moves the credit amounts chosen in the rows to the latest bill of the bill type on the target account;
        /// nothing moves when there is no transfer adjustment type.</summary>
        public Result TransferCredit(DataTable credits, int targetAccountKey, int targetBillTypeKey, out bool foundTransferBalanceAdjType)
        {
            foundTransferBalanceAdjType = AccountCredits.HasAdjustmentType(AccountCredits.TransferAdjustmentType);
            return foundTransferBalanceAdjType ? MoveCredits(credits, targetAccountKey, targetBillTypeKey) : Result.Success;
        }

        /// <summary>Moves the credit amounts chosen in the rows to the account's latest bill of the bill type;
        /// nothing moves when there is no reallocation adjustment type.</summary>
        public Result ReallocateCredit(DataTable credits, int targetBillTypeKey, out bool foundAdjLISetup)
        {
            foundAdjLISetup = AccountCredits.HasAdjustmentType(AccountCredits.ReallocateAdjustmentType);
            return foundAdjLISetup ? MoveCredits(credits, AccountKey, targetBillTypeKey) : Result.Success;
        }

        private Result MoveCredits(DataTable credits, int targetAccountKey, int targetBillTypeKey)
        {
            Result result = BeginTransaction("MoveCredits");
            result += new AccountCredits(AccountKey).Move(credits, targetAccountKey, targetBillTypeKey);
            result += result.IsSuccess ? CommitTransaction("MoveCredits") : RollBackTransaction("MoveCredits");
            return result;
        }

        /// <summary>Applies the account's credits to its bills due by the date, each credit to bills of its own bill type;
        /// HasCredits then tells whether credit is left.</summary>
        public Result ReconcileAccount(DateTime asOf)
        {
            return Reconcile(asOf, true);
        }

        /// <summary>Applies the account's credits to its bills due by the date, whatever their bill type;
        /// HasCredits then tells whether credit is left.</summary>
        public Result ReconcileAccountByDefault(DateTime asOf)
        {
            return Reconcile(asOf, false);
        }

        private Result Reconcile(DateTime asOf, bool sameBillType)
        {
            AccountCredits credits = new AccountCredits(AccountKey);
            Result result = BeginTransaction("Reconcile");
            result += credits.Reconcile(asOf, sameBillType);
            result += result.IsSuccess ? CommitTransaction("Reconcile") : RollBackTransaction("Reconcile");
            if (result.IsSuccess)
                HasCredits = credits.HasCredits();
            return result;
        }

        /// <summary>Breaks the link from this account to the account it was transferred to, on both accounts.</summary>
        public Result UnlinkTransferredToAccount()
        {
            Account target = (Account)TransferredTo;
            Result result = BeginTransaction("UnlinkTransferred");
            TransferredTo = null;
            result += Update();
            if (target.AccountKey != NullDefault.IntDefault && target.MovedOutAccount.AccountKey == AccountKey)
            {
                target.MovedOutAccount = null;
                result += target.Update();
            }
            result += result.IsSuccess ? CommitTransaction("UnlinkTransferred") : RollBackTransaction("UnlinkTransferred");
            return result;
        }

        /// <summary>Breaks the link from this account to the account transferred to it, on both accounts.</summary>
        public Result UnlinkTransferredFromAccount()
        {
            Account source = (Account)MovedOutAccount;
            Result result = BeginTransaction("UnlinkTransferred");
            MovedOutAccount = null;
            result += Update();
            if (source.AccountKey != NullDefault.IntDefault && source.TransferredTo.AccountKey == AccountKey)
            {
                source.TransferredTo = null;
                result += source.Update();
            }
            result += result.IsSuccess ? CommitTransaction("UnlinkTransferred") : RollBackTransaction("UnlinkTransferred");
            return result;
        }

        /// <summary>A warning (AutomaticPaymentAlertFound) with the alert's text when the account has an
        /// automatic payment alert, so a manual payment is confirmed first.</summary>
        public Result ValidateAPAYAlertOnAccount()
        {
            AccountAlertCollection alerts = new AccountAlertCollection();
            alerts.Load(new DBOperativeCollection
            {
                new IDOperativeByCommonID("Billing", "AccountAlert.Account", ComparisonOperator.Equals, AccountKey),
                new IDOperativeByCommonID("Billing", "AccountAlert.AlertDefinition.Code", ComparisonOperator.Equals, AutomaticPaymentAlertCode)
            });
            if (alerts.Count == 0)
                return Result.Success;
            IAccountAlert alert = alerts[0];
            string text = alert.AlertDefinition.Text.Trim();
            if (alert.AppendedAlertText.Trim().Length > 0)
                text += " - " + alert.AppendedAlertText.Trim();
            return new Result(this, AutomaticPaymentAlertFound, ResultSeverity.Warning, text);
        }
    }
}
