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

-- Section: services, meters, readings, service requests, work orders and the rest.

CREATE TABLE UserPreference (
    UserName text NOT NULL,
    Application text NOT NULL,
    Family text NOT NULL,
    Name text NOT NULL,
    Value text,
    PRIMARY KEY (UserName, Application, Family, Name)
);
