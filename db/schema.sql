-- The tables that the components read and write; each component's table has its name and its
-- key column <Name>Key; a property holding another component is a column with a foreign key.
DROP SCHEMA IF EXISTS welririx CASCADE;
CREATE SCHEMA welririx;
SET search_path = welririx;

CREATE TABLE Address (
    AddressKey serial PRIMARY KEY,
    Street text,
    City text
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
    Address int REFERENCES Address (AddressKey)
);

CREATE TABLE AccountService (
    AccountServiceKey serial PRIMARY KEY,
    Account int REFERENCES Account (AccountKey),
    ServiceType text
);

-- Section: accounts, addresses, contacts and parties (components of Welririx.Billing, Resources, Property).

-- Section: bills, payments, transactions, deposits and other money (components of Welririx.Billing).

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
