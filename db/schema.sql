-- The tables that the components read and write; each component's table has its name and its
-- key column <Name>Key; a property holding another component is a column with a foreign key.
DROP SCHEMA IF EXISTS welririx CASCADE;
CREATE SCHEMA welririx;
SET search_path = welririx;

CREATE TABLE CodeDescription (
    CodeDescriptionKey serial PRIMARY KEY,
    Kind text NOT NULL,
    Code text NOT NULL,
    Description text,
    UNIQUE (Kind, Code)
);

CREATE TABLE Parcel (
    ParcelKey serial PRIMARY KEY
);

CREATE TABLE ContactIdentity (
    ContactIdentityKey serial PRIMARY KEY,
    FirstName text,
    MiddleName text,
    LastName text,
    CreditRating text,
    CreditScore int
);

CREATE TABLE Contact (
    ContactKey serial PRIMARY KEY,
    Identity int REFERENCES ContactIdentity (ContactIdentityKey),
    Relationship text
);

CREATE TABLE Employee (
    EmployeeKey serial PRIMARY KEY,
    EmployeeID text,
    Name text,
    Contact int REFERENCES Contact (ContactKey),
    Supervisor int REFERENCES Employee (EmployeeKey)
);

CREATE TABLE AccountClass (
    AccountClassKey serial PRIMARY KEY,
    Code text NOT NULL,
    Description text,
    AllowSuretyBond boolean DEFAULT false,
    AllowTradeWaste boolean DEFAULT false
);

CREATE TABLE ServiceDefinition (
    ServiceDefinitionKey serial PRIMARY KEY,
    Service text
);

CREATE TABLE ServiceOptions (
    ServiceOptionsKey serial PRIMARY KEY,
    ServiceDefinition int REFERENCES ServiceDefinition (ServiceDefinitionKey),
    AssetType text,
    IsGraphable boolean DEFAULT false
);

CREATE TABLE Address (
    AddressKey serial PRIMARY KEY,
    Street text,
    City text,
    PropertyUse text,
    TownshipCode text,
    InOutServiceArea text,
    MaxOwners int,
    MaxTenants int
);

CREATE TABLE Account (
    AccountKey serial PRIMARY KEY,
    Number text NOT NULL,
    Customer text,
    Status text,
    BillingStatus text,
    BillingStatusDateTime timestamp,
    IsBankrupt char(1) DEFAULT 'N',
    IsInDelinquency char(1) DEFAULT 'N',
    IsInCollections char(1) DEFAULT 'N',
    IsInLien char(1) DEFAULT 'N',
    Address int REFERENCES Address (AddressKey),
    LegacyAccountNumber text,
    Occupant text,
    StatusDateTime timestamp,
    OpenDate timestamp,
    CloseDate timestamp,
    InitiatedDateTime timestamp,
    MoveInDate timestamp,
    MoveOutDate timestamp,
    MoveOutStatus text,
    MoveInException text,
    MoveOutException text,
    Frequency text,
    Parcel int REFERENCES Parcel (ParcelKey),
    Identity int REFERENCES ContactIdentity (ContactIdentityKey),
    ResponsibleParty int REFERENCES ContactIdentity (ContactIdentityKey),
    Class int REFERENCES AccountClass (AccountClassKey),
    AccountGroup text,
    Subgroup text,
    Area text,
    BillPrintException text,
    BillingCycle text,
    BusinessType text,
    Responsibility text,
    PenaltyExemption text,
    DelinquencyExempt text,
    CharacterConsValue1 text,
    CharacterConsValue2 text,
    CharacterConsValue3 text,
    CharacterConsValue4 text,
    CharacterConsValue5 text,
    CharacterConsValue6 text,
    CharacterConsValue7 text,
    CharacterConsValue8 text,
    NumericConsValue1 numeric(14,2),
    NumericConsValue2 numeric(14,2),
    NumericConsValue3 numeric(14,2),
    NumericConsValue4 numeric(14,2),
    NumericConsValue5 numeric(14,2),
    NumericConsValue6 numeric(14,2),
    NumericConsValue7 numeric(14,2),
    NumericConsValue8 numeric(14,2),
    AssignedTo int REFERENCES Employee (EmployeeKey),
    SuspendBy int REFERENCES Employee (EmployeeKey),
    SuspendDateTime timestamp,
    TransferredTo int REFERENCES Account (AccountKey),
    MovedOutAccount int REFERENCES Account (AccountKey),
    IsSuspended boolean DEFAULT false,
    IsTaxExempt boolean DEFAULT false,
    IsPreselectedForBillRun boolean DEFAULT false,
    IsPreselectedForInterimBill boolean DEFAULT false,
    IsDelinquencyExempt boolean DEFAULT false,
    IsExemptFromCollections boolean DEFAULT false,
    IsExemptFromLien boolean DEFAULT false,
    BudgetBillingDisallowed boolean DEFAULT false,
    DoNotArrange boolean DEFAULT false,
    DoNotDirectDebit boolean DEFAULT false,
    IsAcceptChecks boolean DEFAULT true,
    IsAllowCheckOverrides boolean DEFAULT false,
    DoNotSendBills char(1) DEFAULT 'N',
    DoNotSendNotices char(1) DEFAULT 'N',
    HasCredits boolean DEFAULT false
);

CREATE TABLE AccountService (
    AccountServiceKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    ServiceType text,
    ServiceOptions int REFERENCES ServiceOptions (ServiceOptionsKey),
    StartDttm timestamp,
    StopDttm timestamp,
    SuspendFromDate timestamp,
    SuspendToDate timestamp
);

-- Section: accounts, addresses, contacts and parties (components of Welririx.Billing, Resources, Property).

CREATE TABLE AccountServicePosition (
    AccountServicePositionKey serial PRIMARY KEY,
    AccountService int REFERENCES AccountService (AccountServiceKey),
    Service int REFERENCES AccountService (AccountServiceKey),
    Address int REFERENCES Address (AddressKey),
    Position int,
    StartDateTime timestamp,
    StopDateTime timestamp,
    IsSubtractive boolean DEFAULT false,
    MoveInReading int,
    MoveOutReading int
);

CREATE TABLE AccountContact (
    AccountContactKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Contact int REFERENCES Contact (ContactKey),
    Identity int REFERENCES ContactIdentity (ContactIdentityKey),
    IsResponsibleParty boolean DEFAULT false,
    EffectiveDate timestamp
);

CREATE TABLE ResponsibleParty (
    ResponsiblePartyKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    EffectiveDate timestamp,
    ResponsibleParty text
);

CREATE TABLE ResponsiblePartyLog (
    ResponsiblePartyLogKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Identity int REFERENCES ContactIdentity (ContactIdentityKey),
    EffectiveDate timestamp
);

CREATE TABLE SendBillTo (
    SendBillToKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    EffectiveDate timestamp,
    SendToLine1 text,
    SendToLine2 text,
    AddressLine1 text,
    AddressLine2 text
);

CREATE TABLE SendCopiesTo (
    SendCopiesToKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    FromDate timestamp,
    ToDate timestamp,
    SendCopiesQuantity int,
    SendToLine1 text,
    SendToLine2 text,
    AddressLine1 text,
    AddressLine2 text
);

CREATE TABLE SendNoticesTo (
    SendNoticesToKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    FromDate timestamp,
    ToDate timestamp,
    SendNoticesQuantity int,
    SendToLine1 text,
    SendToLine2 text,
    AddressLine1 text,
    AddressLine2 text
);

CREATE TABLE ExternalAccount (
    ExternalAccountKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    ExternalAccountNo text,
    ExternalAccountType text,
    Comments text
);

CREATE TABLE AccountAttachment (
    AccountAttachmentKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    AttachmentType text,
    FileName text,
    Description text
);

CREATE TABLE DelinquencyMilestone (
    DelinquencyMilestoneKey serial PRIMARY KEY,
    Code text,
    Level int,
    DaysDue int
);

CREATE TABLE Collections (
    CollectionsKey serial PRIMARY KEY,
    Comments text,
    Resolution text
);

CREATE TABLE Lien (
    LienKey serial PRIMARY KEY,
    Comments text,
    Resolution text
);

CREATE TABLE AccountDelinquency (
    AccountDelinquencyKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    BillType int,
    Milestone int REFERENCES DelinquencyMilestone (DelinquencyMilestoneKey),
    Collections int REFERENCES Collections (CollectionsKey),
    AddressLien int REFERENCES Lien (LienKey),
    ParcelLien int REFERENCES Lien (LienKey),
    DelinquencyEntryAmount numeric(14,2),
    DelinquencyEntryDate timestamp,
    MilestoneEntryDate timestamp,
    MilestoneDueDate timestamp,
    NextMilestoneDate timestamp,
    ExtensionDays int,
    IsInHold boolean DEFAULT false,
    Comments text
);

CREATE TABLE DelinquencyHistory (
    DelinquencyHistoryKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Collections int REFERENCES Collections (CollectionsKey),
    AddressLien int REFERENCES Lien (LienKey),
    ParcelLien int REFERENCES Lien (LienKey),
    Milestone int REFERENCES DelinquencyMilestone (DelinquencyMilestoneKey),
    Level int,
    DelinquencyEntryAmount numeric(14,2),
    DelinquencyEntryBalance numeric(14,2),
    DelinquencyEntryDate timestamp,
    DelinquentAmount numeric(14,2),
    OnHold boolean DEFAULT false,
    ExtensionDays int,
    MilestoneDueDate timestamp,
    MilestoneEntryDate timestamp,
    MilestoneEntryReason text,
    ResolvedBy int REFERENCES Employee (EmployeeKey),
    ResolvedDate timestamp
);

CREATE TABLE AlertDefinition (
    AlertDefinitionKey serial PRIMARY KEY,
    Code text,
    Text text,
    Type text
);

CREATE TABLE AccountAlert (
    AccountAlertKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    AlertDefinition int REFERENCES AlertDefinition (AlertDefinitionKey),
    AccountAlertType text,
    AppendedAlertText text,
    Comments text
);

CREATE TABLE IdentityAlert (
    IdentityAlertKey serial PRIMARY KEY,
    Identity int REFERENCES ContactIdentity (ContactIdentityKey),
    AlertDefinition int REFERENCES AlertDefinition (AlertDefinitionKey),
    AlertType text,
    AppendedAlertText text,
    Comments text,
    EffectiveDate timestamp,
    ExpireDate timestamp,
    IsResolved boolean DEFAULT false
);

CREATE TABLE IdentityBankingInformation (
    IdentityBankingInformationKey serial PRIMARY KEY,
    Identity int REFERENCES ContactIdentity (ContactIdentityKey),
    BankAccountNumber text
);

CREATE TABLE AccountDirectDebit (
    AccountDirectDebitKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    IdentityBankingInformation int REFERENCES IdentityBankingInformation (IdentityBankingInformationKey),
    IsTransmitOnHold boolean DEFAULT false,
    StartDate timestamp,
    EndDate timestamp
);

CREATE TABLE AccountPagePreference (
    AccountPagePreferenceKey serial PRIMARY KEY,
    UserName text NOT NULL UNIQUE,
    IsDefaultGroupSetupUsed boolean DEFAULT true,
    IsDefaultQLinkSetupUsed boolean DEFAULT true
);

CREATE TABLE AccountPageGroupLayout (
    AccountPageGroupLayoutKey serial PRIMARY KEY,
    UserName text,
    DisplayOrder int,
    GroupName text,
    IsDisplayed boolean DEFAULT true
);

-- The default layout of the account page's groups (rows of no user).
INSERT INTO AccountPageGroupLayout (DisplayOrder, GroupName) VALUES
    (1, 'Alerts'), (2, 'Account'), (3, 'Bills'), (4, 'Delinquency'),
    (5, 'Pending Activity'), (6, 'Resolved Activity'), (7, 'Log');

CREATE TABLE AccountPageQLinkLayout (
    AccountPageQLinkLayoutKey serial PRIMARY KEY,
    UserName text,
    DisplayOrder int,
    QuickLink text,
    IsDisplayed boolean DEFAULT true
);

CREATE TABLE MapDefaultPreferences (
    MapDefaultPreferencesKey serial PRIMARY KEY,
    Option1 boolean DEFAULT false,
    Value1 int,
    Option2 boolean DEFAULT false,
    Value2 int,
    Option3 boolean DEFAULT false,
    Value3 int,
    Option4 boolean DEFAULT false,
    Value4 int,
    MaxCollectionRecords int
);

CREATE TABLE FeatureSwitch (
    FeatureSwitchKey serial PRIMARY KEY,
    Name text NOT NULL UNIQUE,
    IsActivated boolean DEFAULT false
);

CREATE TABLE Route (
    RouteKey serial PRIMARY KEY,
    RouteId text,
    ReadingCycle text,
    NextScheduledDateTime timestamp
);

CREATE TABLE RouteAddresses (
    RouteAddressesKey serial PRIMARY KEY,
    Route int REFERENCES Route (RouteKey),
    Address int REFERENCES Address (AddressKey),
    Position int
);

CREATE TABLE ServiceItem (
    ServiceItemKey serial PRIMARY KEY,
    AccountService int REFERENCES AccountService (AccountServiceKey)
);

CREATE TABLE ServiceItemCalc (
    ServiceItemCalcKey serial PRIMARY KEY,
    ServiceItem int REFERENCES ServiceItem (ServiceItemKey),
    FeatureCriteriaKey int
);

-- Section: bills, payments, transactions, deposits and other money (components of Welririx.Billing).

CREATE TABLE Formula (
    FormulaKey serial PRIMARY KEY,
    HandlerKey int
);

CREATE TABLE BillType (
    BillTypeKey serial PRIMARY KEY,
    BillType text,
    ViewBillImageFormula int REFERENCES Formula (FormulaKey),
    CorrespondenceProcessSetup int
);

CREATE TABLE BillRun (
    BillRunKey serial PRIMARY KEY,
    BillType int REFERENCES BillType (BillTypeKey)
);

CREATE TABLE Correspondence (
    CorrespondenceKey serial PRIMARY KEY
);

CREATE TABLE LineItemSetup (
    LineItemSetupKey serial PRIMARY KEY,
    Code text,
    Description text,
    PrintText text,
    TypeIndicator int
);

CREATE TABLE Bill (
    BillKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    BillNumber text,
    BillType int REFERENCES BillType (BillTypeKey),
    PreviousBill int REFERENCES Bill (BillKey),
    BillDate date,
    DueDate date,
    DelinquentDate date,
    PaidDateTime timestamp,
    IsEstimated boolean DEFAULT false,
    IsReversed boolean DEFAULT false,
    BillNote text,
    BillAmount numeric(12,2) NOT NULL DEFAULT 0,
    Principal numeric(12,2) NOT NULL DEFAULT 0,
    PRAdjustment numeric(12,2) NOT NULL DEFAULT 0,
    PRPayment numeric(12,2) NOT NULL DEFAULT 0,
    Penalty numeric(12,2) NOT NULL DEFAULT 0,
    PEAdjustment numeric(12,2) NOT NULL DEFAULT 0,
    PEPayment numeric(12,2) NOT NULL DEFAULT 0,
    BillRun int REFERENCES BillRun (BillRunKey),
    CorrespondenceKey int REFERENCES Correspondence (CorrespondenceKey)
);

CREATE TABLE LineItem (
    LineItemKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Bill int REFERENCES Bill (BillKey),
    LineItemSetup int REFERENCES LineItemSetup (LineItemSetupKey),
    Amount numeric(12,2) NOT NULL DEFAULT 0,
    UnpaidAmount numeric(12,2) NOT NULL DEFAULT 0,
    PendingStatus text
);

CREATE TABLE LineItemPendingStates (
    LineItemPendingStatesKey serial PRIMARY KEY,
    Status text NOT NULL UNIQUE,
    Action text,
    BudgetBillingAction text
);

CREATE TABLE Payment (
    PaymentKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Amount numeric(12,2),
    ReceivedDateTime timestamp,
    IsPosted boolean DEFAULT false,
    Status text
);

CREATE TABLE Penalty (
    PenaltyKey serial PRIMARY KEY
);

CREATE TABLE OneoffCharge (
    OneoffChargeKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    LineItemSetup int REFERENCES LineItemSetup (LineItemSetupKey),
    Amount numeric(12,2),
    Quantity numeric(12,2),
    ChargedBy text,
    ChargedDateTime timestamp,
    FullyPaidStat char(1) DEFAULT 'N',
    IsBilled boolean DEFAULT false
);

CREATE TABLE Comments (
    CommentsKey serial PRIMARY KEY,
    Text text
);

CREATE TABLE DepositCharge (
    DepositChargeKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    LineItemSetup int REFERENCES LineItemSetup (LineItemSetupKey),
    Amount numeric(12,2),
    ChargedBy text,
    ChargedDateTime timestamp,
    FullyPaidStat char(1) DEFAULT 'N',
    IsBilled boolean DEFAULT false,
    IsWaived boolean DEFAULT false,
    WaivedBy int REFERENCES Employee (EmployeeKey),
    WaivedDateTime timestamp,
    Comments int REFERENCES Comments (CommentsKey)
);

CREATE TABLE AccountTransaction (
    AccountTransactionKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    TransactionNumber bigint,
    TransactionDateTime timestamp,
    TransactionType text,
    Amount numeric(12,2) NOT NULL DEFAULT 0,
    IsInternal char(1) DEFAULT 'N',
    LineItem int REFERENCES LineItem (LineItemKey),
    Payment int REFERENCES Payment (PaymentKey),
    Penalty int REFERENCES Penalty (PenaltyKey),
    OneoffCharge int REFERENCES OneoffCharge (OneoffChargeKey)
);

CREATE TABLE DepositTransaction (
    DepositTransactionKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    DepositTransactionNumber bigint,
    TransactionDateTime timestamp,
    TransactionType text,
    TransactionAmount numeric(12,2) NOT NULL DEFAULT 0,
    IsInternal char(1) DEFAULT 'N',
    LineItem int REFERENCES LineItem (LineItemKey),
    Payment int REFERENCES Payment (PaymentKey),
    DepositCharge int REFERENCES DepositCharge (DepositChargeKey)
);

CREATE TABLE LogType (
    LogTypeKey serial PRIMARY KEY,
    Code text,
    Description text
);

CREATE TABLE Log (
    LogKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Type int REFERENCES LogType (LogTypeKey),
    LogFromDate date,
    LogToDate date,
    Comments text
);

CREATE TABLE AdjustmentTypeSetup (
    AdjustmentTypeSetupKey serial PRIMARY KEY,
    Code text,
    PrintText text
);

CREATE TABLE Adjustment (
    AdjustmentKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    AdjustmentTypeSetup int REFERENCES AdjustmentTypeSetup (AdjustmentTypeSetupKey),
    ParentAdjustment int REFERENCES Adjustment (AdjustmentKey),
    Amount numeric(12,2),
    Status text,
    StatusDateTime timestamp,
    AddedDateTime timestamp,
    IsBilled boolean DEFAULT false
);

CREATE TABLE DepositAdjustment (
    DepositAdjustmentKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    AdjustmentTypeSetup int REFERENCES AdjustmentTypeSetup (AdjustmentTypeSetupKey),
    Amount numeric(12,2),
    Status text,
    StatusDateTime timestamp,
    IsBilled boolean DEFAULT false
);

CREATE TABLE Refund (
    RefundKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    RefundLineItemSetup int REFERENCES LineItemSetup (LineItemSetupKey),
    RefundAmount numeric(12,2),
    Status text,
    StatusDateTime timestamp,
    StatusBy int REFERENCES Employee (EmployeeKey),
    IsBilled boolean DEFAULT false
);

CREATE TABLE DisputeCode (
    DisputeCodeKey serial PRIMARY KEY,
    Code text
);

CREATE TABLE DisputeResolution (
    DisputeResolutionKey serial PRIMARY KEY,
    Code text
);

CREATE TABLE Dispute (
    DisputeKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Bill int REFERENCES Bill (BillKey),
    LineItem int REFERENCES LineItem (LineItemKey),
    Payment int REFERENCES Payment (PaymentKey),
    DisputeCode int REFERENCES DisputeCode (DisputeCodeKey),
    AssignedTo int REFERENCES Employee (EmployeeKey),
    AssignedDateTime timestamp,
    Resolution int REFERENCES DisputeResolution (DisputeResolutionKey),
    ResolutionDateTime timestamp
);

CREATE TABLE BudgetBillingPlanSetup (
    BudgetBillingPlanSetupKey serial PRIMARY KEY,
    Code text
);

CREATE TABLE BudgetBillingPlan (
    BudgetBillingPlanKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    BillType int REFERENCES BillType (BillTypeKey),
    BudgetBillingPlanSetup int REFERENCES BudgetBillingPlanSetup (BudgetBillingPlanSetupKey),
    Status text,
    PlanStartDate date,
    PlanEndDate date,
    NextSettlementDate date,
    PlanYearVarianceBalance numeric(12,2),
    PlanYearVariancePercentage numeric(7,2)
);

CREATE TABLE PaymentArrangement (
    PaymentArrangementKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    ArrangementStatus text,
    StatusDateTime timestamp
);

CREATE TABLE PaymentArrangementInstallment (
    PaymentArrangementInstallmentKey serial PRIMARY KEY,
    PaymentArrangement int REFERENCES PaymentArrangement (PaymentArrangementKey),
    DueDate date NOT NULL,
    Amount numeric(12,2) NOT NULL,
    PaidAmount numeric(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE ArrangementStatusHistory (
    ArrangementStatusHistoryKey serial PRIMARY KEY,
    PaymentArrangement int REFERENCES PaymentArrangement (PaymentArrangementKey),
    Status text,
    IsClosed boolean DEFAULT false,
    ChangedDateTime timestamp,
    AddedDateTime timestamp
);

CREATE TABLE SuretyBond (
    SuretyBondKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Contact int REFERENCES Contact (ContactKey),
    PolicyNumber text,
    PolicyAmount numeric(12,2),
    CollectedAmount numeric(12,2),
    CollectedOn date,
    EffectiveDate date,
    ExpiryDate date
);

CREATE TABLE BankruptcyType (
    BankruptcyTypeKey serial PRIMARY KEY,
    Code text
);

CREATE TABLE BankruptcyResolution (
    BankruptcyResolutionKey serial PRIMARY KEY,
    Code text
);

CREATE TABLE Bankruptcy (
    BankruptcyKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    BankruptcyNumber text,
    BankruptcyType int REFERENCES BankruptcyType (BankruptcyTypeKey),
    BankruptcyStatus text,
    BankruptcyDateTime timestamp,
    BankruptcyInitialAmount numeric(12,2),
    FinalizedDateTime timestamp,
    Resolution int REFERENCES BankruptcyResolution (BankruptcyResolutionKey),
    ResolvedDateTime timestamp,
    DischargedDebt numeric(12,2),
    Comments text
);

CREATE TABLE AgingBlocksSetup (
    AgingBlocksSetupKey serial PRIMARY KEY
);

CREATE TABLE Messages (
    MessagesKey serial PRIMARY KEY,
    Code text,
    Text text
);

CREATE TABLE BillTypeMessagesSetup (
    BillTypeMessagesSetupKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Message int REFERENCES Messages (MessagesKey),
    AddedDateTime timestamp,
    IsPrinted boolean DEFAULT false
);

-- The balances of the accounts of an address or a contact, read by the utility accounts tabs.
CREATE TABLE ADDRBLNG (
    ACCTTYPE text,
    ADDRKEY int,
    CONTACTKEY int,
    CURRENTBAL numeric(12,2),
    DELINQBAL numeric(12,2),
    PENALTYBAL numeric(12,2),
    ADJUSTBAL numeric(12,2),
    OVERPAYBAL numeric(12,2),
    DEPOSITBAL numeric(12,2),
    ACTIVETOT numeric(12,2),
    DEPPAIDBAL numeric(12,2),
    INTPAIDBAL numeric(12,2),
    DEPOSITTOT numeric(12,2),
    DISPUTEBAL numeric(12,2),
    VARIANCEBAL numeric(12,2),
    ARRANGEBAL numeric(12,2),
    COLLECTBAL numeric(12,2),
    LIENBAL numeric(12,2),
    BANKRUPTBAL numeric(12,2),
    PENDINGTOT numeric(12,2),
    AGING1 numeric(12,2),
    AGING2 numeric(12,2),
    AGING3 numeric(12,2),
    AGING4 numeric(12,2),
    AGING5 numeric(12,2),
    AGINGTOT numeric(12,2),
    ACCTBAL numeric(12,2)
);

-- Section: services, meters, readings, service requests, work orders and the rest.

CREATE TABLE Asset (
    AssetKey serial PRIMARY KEY
);

CREATE TABLE LocationHistory (
    LocationHistoryKey serial PRIMARY KEY,
    Asset int REFERENCES Asset (AssetKey),
    Address int REFERENCES Address (AddressKey)
);

CREATE TABLE WaterMeter (
    WaterMeterKey serial PRIMARY KEY,
    ID text,
    Address int REFERENCES Address (AddressKey),
    Position int
);

CREATE TABLE SewerMeter (
    SewerMeterKey serial PRIMARY KEY,
    ID text,
    Address int REFERENCES Address (AddressKey),
    Position int
);

CREATE TABLE StormMeter (
    StormMeterKey serial PRIMARY KEY,
    ID text,
    Address int REFERENCES Address (AddressKey),
    Position int
);

CREATE TABLE MeterReading (
    MeterReadingKey serial PRIMARY KEY,
    AccountService int REFERENCES AccountService (AccountServiceKey),
    ReadingDateTime timestamp,
    Reading double precision,
    BillableUsageInCubicFeet double precision
);

CREATE TABLE ServiceRequestType (
    ServiceRequestTypeKey serial PRIMARY KEY,
    RequestType text NOT NULL UNIQUE,
    RequestDescription text
);

CREATE TABLE ServiceRequest (
    ServiceRequestKey serial PRIMARY KEY,
    RequestType int REFERENCES ServiceRequestType (ServiceRequestTypeKey),
    Account int REFERENCES Account (AccountKey),
    Address int REFERENCES Address (AddressKey),
    Asset int REFERENCES Asset (AssetKey),
    ScheduledStartDateTime timestamp,
    ResolvedDateTime timestamp,
    IsResolved char(1) DEFAULT 'N'
);

CREATE TABLE CustomerCall (
    CustomerCallKey serial PRIMARY KEY,
    ServiceRequest int REFERENCES ServiceRequest (ServiceRequestKey),
    Contact int REFERENCES Contact (ContactKey),
    IsPrimaryCaller boolean
);

CREATE TABLE Activity (
    ActivityKey serial PRIMARY KEY,
    ActivityCode text
);

CREATE TABLE WorkOrder (
    WorkOrderKey serial PRIMARY KEY,
    Activity int REFERENCES Activity (ActivityKey),
    Account int REFERENCES Account (AccountKey),
    Address int REFERENCES Address (AddressKey),
    ScheduledDateTime timestamp,
    CompletedDateTime timestamp
);

CREATE TABLE AccountTradeWaste (
    AccountTradeWasteKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Description text,
    StartDate date
);

CREATE TABLE ConsumptionValueTitleSetup (
    ConsumptionValueTitleSetupKey serial PRIMARY KEY,
    NumericField1Title text,
    NumericField2Title text,
    NumericField3Title text,
    NumericField4Title text,
    NumericField5Title text,
    NumericField6Title text,
    NumericField7Title text,
    NumericField8Title text,
    CharacterField1Title text,
    CharacterField2Title text,
    CharacterField3Title text,
    CharacterField4Title text,
    CharacterField5Title text,
    CharacterField6Title text,
    CharacterField7Title text,
    CharacterField8Title text
);

CREATE TABLE MAPCustomTabSetup (
    MAPCustomTabSetupKey serial PRIMARY KEY,
    IsVisible boolean
);

CREATE TABLE Application (
    ApplicationKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    Kind text NOT NULL,
    Number text,
    Code text,
    AppliedDateTime timestamp,
    ClosedDateTime timestamp
);

-- The responsibility codes of employees, read by My Managed Accounts' own SQL as Resources.EMPRESP.
DROP SCHEMA IF EXISTS resources CASCADE;
CREATE SCHEMA resources;
CREATE TABLE resources.EMPRESP (
    EMPID text,
    RESP text
);

CREATE TABLE UserPreference (
    UserName text NOT NULL,
    Application text NOT NULL,
    Family text NOT NULL,
    Name text NOT NULL,
    Value text,
    PRIMARY KEY (UserName, Application, Family, Name)
);

CREATE TABLE AgencyPageExtension (
    AgencyPageExtensionKey serial PRIMARY KEY,
    Page text,
    TabControl text,
    Caption text,
    Bind text
);

-- Keys start at 2: the code takes a key of 1 or less for "no record".
DO $$ DECLARE s text; BEGIN
    FOR s IN SELECT sequence_name FROM information_schema.sequences WHERE sequence_schema = 'welririx' LOOP
        EXECUTE 'ALTER SEQUENCE welririx.' || s || ' START WITH 2 RESTART WITH 2';
    END LOOP;
END $$;
