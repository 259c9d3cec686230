-- An old-version database (the old tables as the upgrader's "Ex" classes read them), with rows in every table that
-- Upgrade() handles. Old ids start high so that the new ids show the remapping. Make a file from it:
--   sqlite3 old.db < tests/data/old-version.sql
CREATE TABLE AccountTypes (AccountType TEXT);
CREATE TABLE Accounts (AccountName TEXT, AccountType TEXT, OpeningDate DATETIME, OpeningBalance REAL, CurrentBalance REAL,
  Description TEXT, Institution TEXT, Number TEXT, Address TEXT, City TEXT, State TEXT, ZipCode TEXT,
  Website TEXT, Email TEXT, Phone TEXT, Fax TEXT, Visible INTEGER);
CREATE TABLE Transactions (TransactionID INTEGER PRIMARY KEY AUTOINCREMENT, IsOpening INTEGER, IsMemroized INTEGER, Type INTEGER,
  Date DATETIME, Ref TEXT, Payee TEXT, CR TEXT, Memo TEXT, AttachmentLen INTEGER, Dummy INTEGER);
CREATE TABLE AccountTransferTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  SourceAccountName TEXT, TargetAccountName TEXT, Amount REAL, CR TEXT, Tag TEXT);
CREATE TABLE Attachments (AttachmentID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER, AttachmentLength INTEGER,
  AttachmentData BLOB, AttachmentName TEXT, NeedFix INTEGER);
CREATE TABLE Envelopes (EnvelopeName TEXT, Description TEXT, ParentEnvelopeName TEXT, TaxRelated INTEGER, Display INTEGER,
  CurrentBalance REAL);
CREATE TABLE Budgets (BudgetName TEXT, AllocationType INTEGER);
CREATE TABLE Allocators (AllocatorID INTEGER PRIMARY KEY AUTOINCREMENT, BudgetName TEXT, EnvelopeName TEXT, Amount REAL);
CREATE TABLE ArchiveTransactions (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  SourceAccountName TEXT, SourceEnvelopeName TEXT, Amount REAL, ArchiveID GUID);
CREATE TABLE CheckingSerialNumberTracker (TrackID INTEGER PRIMARY KEY AUTOINCREMENT, AccountName TEXT, EnvelopeName TEXT,
  NextSerialNumber REAL);
CREATE TABLE EnvelopeTransferTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  SourceEnvelopeName TEXT, TargetEnvelopeName TEXT, Amount REAL, Tag TEXT);
CREATE TABLE Goals (GoalName TEXT, AccountName TEXT, EnvelopeName TEXT, Amount REAL, TargetDate DATETIME,
  IntervalType INTEGER, ForecastType INTEGER);
CREATE TABLE HybridSubTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  TargetAccountName TEXT, TargetEnvelopeName TEXT, Amount REAL, Tag TEXT, CR TEXT);
CREATE TABLE HybridTrans (TransactionID INTEGER, SourceAccountName TEXT, SourceEnvelopeName TEXT);
CREATE TABLE IncomeSources (IncomeSourceName TEXT, Description TEXT, Amount REAL, AccountName TEXT, BudgetName TEXT,
  Basis INTEGER, Scheduled INTEGER, AllocationType INTEGER);
CREATE TABLE Schedule (ScheduleID INTEGER PRIMARY KEY AUTOINCREMENT, AlreadyExecutedCount INTEGER, NextExecutedDate DATETIME,
  DataLen INTEGER, Data BLOB);
CREATE TABLE IncomeSourcesSchedule (ScheduleID INTEGER, IncomeSourceName TEXT);
CREATE TABLE MacroTransactionRelation (MacroTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, MainTransactionID INTEGER,
  RelatedTransactionID INTEGER, TransactionType INTEGER, TransactionStep INTEGER);
CREATE TABLE MemorizedTransSchedule (ScheduleID INTEGER, TransactionID INTEGER);
CREATE TABLE MappingPayees (MappingID INTEGER PRIMARY KEY AUTOINCREMENT, ImportPayee TEXT, ReplacePayee TEXT,
  AssignEnvelope TEXT, AssignAccount TEXT);
CREATE TABLE NormalTrans (TransactionID INTEGER, SourceAccountName TEXT);
CREATE TABLE NormalSubTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  TargetEnvelopeName TEXT, Amount REAL, Tag TEXT);
CREATE TABLE ReconcileHistory (ReconcileID INTEGER PRIMARY KEY AUTOINCREMENT, AccountName TEXT, ClosingBalance REAL,
  ClosingDate DATETIME, ReconcileDate DATETIME, Status INTEGER);
CREATE TABLE Reminders (ReminderName TEXT, Description TEXT, Scheduled INTEGER, Snooze INTEGER, SnoozeInterval INTEGER,
  SnoozeStart DATETIME);
CREATE TABLE RemindersSchedule (ScheduleID INTEGER, ReminderName TEXT);
CREATE TABLE Reports (ReportName TEXT, ReportTitle TEXT, Description TEXT, IsSystem INTEGER, ReportType INTEGER,
  TabPageMask INTEGER, TitleFontSize INTEGER, HeadingFontSize INTEGER, ColumnFontSize INTEGER, PresetDateType INTEGER,
  BeginDate DATETIME, EndDate DATETIME, ReportMode INTEGER, TopMargin REAL, BottomMargin REAL, RightMargin REAL,
  LeftMargin REAL, PageOrientation INTEGER);
CREATE TABLE ReportAccounts (ReportAccountID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT, AccountName TEXT);
CREATE TABLE ReportAmounts (ReportAmountID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT, ConditionType INTEGER,
  ConditionAmount REAL, ConditionJoin INTEGER);
CREATE TABLE ReportEnvelopes (ReportEnvelopeID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT, EnvelopeName TEXT);
CREATE TABLE ReportFields (ReportFieldID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT, TableName TEXT, FieldName TEXT,
  FieldDisplayName TEXT, FieldWidth REAL, FieldSelected INTEGER, FieldOrder INTEGER, FieldAlign INTEGER, FieldMust INTEGER);
CREATE TABLE GlobalGroupSortSubInfos (GroupSortSubInfoID INTEGER PRIMARY KEY AUTOINCREMENT, TableName TEXT, FieldName TEXT,
  FieldOrder INTEGER, OperateType INTEGER, OperateMode INTEGER);
CREATE TABLE GlobalGroupSortInfos (TableName TEXT);
CREATE TABLE ReportGroupSortInfos (ReportGroupSortID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT, TableName TEXT,
  FieldName TEXT, FieldDisplayName TEXT, FieldOrderIndex INTEGER, FieldOrderMode INTEGER, FieldOperatType INTEGER);
CREATE TABLE Taxs (TaxID INTEGER PRIMARY KEY AUTOINCREMENT, IncomeSourceName TEXT, AccountName TEXT, EnvelopeName TEXT,
  Amount REAL, Type INTEGER);
CREATE TABLE ReportTransactions (ReportName TEXT, DepositType INTEGER, ReductionType INTEGER, TransferType INTEGER,
  StatusType INTEGER);
CREATE TABLE ReportTransactionConditions (ReportTransactionConditionID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT,
  ConditionFieldName TEXT, ConditionFieldValue TEXT, ConditionJoin INTEGER);
CREATE TABLE Triggers (TriggerName TEXT, Catalyst TEXT, CatalystType INTEGER, Action TEXT, ActionType INTEGER, Enabled INTEGER);
CREATE TABLE Version (MajorVersion INTEGER, MinorVersion INTEGER, BuildNumber INTEGER);

INSERT INTO AccountTypes VALUES ('Checking'), ('Saving'), ('Cash');
INSERT INTO Accounts VALUES ('Main', 'Checking', '1/15/2020 00:00:00', 100.5, 1250.75, 'Everyday', 'First Bank', '111-22', '1 Main St', 'Springfield', 'IL', '62701', 'bank.example', 'me@example.com', '555-0100', '555-0101', -1);
INSERT INTO Accounts VALUES ('Savings', 'Saving', '2/1/2021 00:00:00', 0, 9000.25, 'Rainy day', 'First Bank', '333-44', '2 Oak Ave', 'Shelbyville', 'IL', '62565', '', '', '', '', 0);
INSERT INTO Transactions VALUES (101, -1, 0, 4, '3/1/2024 00:00:00', 'R1', 'Grocer &amp; Co', 'C', 'food', 0, 0);
INSERT INTO Transactions VALUES (102, 0, -1, 1, '3/2/2024 00:00:00', 'R2', 'Landlord', '', 'rent', 10, 0);
INSERT INTO Transactions VALUES (103, 0, 0, 6, '3/3/2024 00:00:00', 'R3', 'Employer', '', 'pay', 0, 0);
INSERT INTO AccountTransferTrans VALUES (201, 102, 'Main', 'Savings', 500.5, 'C', 'move');
INSERT INTO AccountTransferTrans VALUES (202, 103, 'Savings', 'Main', 20, '', 'back');
INSERT INTO Attachments VALUES (301, 101, 3, X'010203', 'receipt.png', 0);
INSERT INTO Attachments VALUES (302, 102, 2, X'0A0B', 'lease.pdf', -1);
INSERT INTO Envelopes VALUES ('Unassigned', 'default', '', 0, -1, 0);
INSERT INTO Envelopes VALUES ('Food', 'eating', '', -1, -1, 40.5);
INSERT INTO Envelopes VALUES ('Groceries', 'shop', 'Food', 0, -1, 25);
INSERT INTO Budgets VALUES ('Monthly', 0), ('Yearly', 1);
INSERT INTO Allocators VALUES (401, 'Monthly', 'Food', 300.5), (402, 'Yearly', 'Groceries', 10);
INSERT INTO ArchiveTransactions VALUES (501, 101, 'Main', 'Food', 12.5, '6f9619ff-8b86-d011-b42d-00c04fc964ff');
INSERT INTO ArchiveTransactions VALUES (502, 102, 'Savings', 'Groceries', 7, '0e984725-c51c-4bf4-9960-e1c80e27aba0');
INSERT INTO CheckingSerialNumberTracker VALUES (601, 'Main', 'Food', 1001), (602, 'Savings', 'Groceries', 2001);
INSERT INTO EnvelopeTransferTrans VALUES (701, 101, 'Food', 'Groceries', 15.25, 'split'), (702, 103, 'Groceries', 'Food', 5, '');
INSERT INTO Goals VALUES ('Car', 'Savings', 'Food', 5000.5, '12/31/2026 00:00:00', 1, 0), ('Trip', 'Main', 'Groceries', 800, '6/1/2026 00:00:00', 0, 1);
INSERT INTO HybridSubTrans VALUES (801, 103, 'Main', 'Food', 60.5, 'h1', ''), (802, 103, 'Savings', 'Groceries', 40, 'h2', 'C');
INSERT INTO HybridTrans VALUES (103, 'Main', 'Food'), (101, 'Savings', 'Groceries'), (102, NULL, 'Food');
INSERT INTO IncomeSources VALUES ('Salary', 'job', 3000.5, 'Main', 'Monthly', 0, -1, 0), ('Bonus', 'extra', 500, 'Savings', 'Yearly', 1, 0, 1);
INSERT INTO Schedule VALUES (901, 2, '4/1/2024 00:00:00', 2, X'AABB'), (902, 0, '5/1/2024 00:00:00', 1, X'CC'), (903, 1, '6/1/2024 00:00:00', 1, X'DD');
INSERT INTO IncomeSourcesSchedule VALUES (901, 'Salary'), (902, 'Bonus');
INSERT INTO MacroTransactionRelation VALUES (1001, 103, 101, 1, 1), (1002, 103, 102, 2, 2);
INSERT INTO MemorizedTransSchedule VALUES (903, 102), (902, 101);
INSERT INTO MappingPayees VALUES (1101, 'GROCER', 'Grocer &amp; Co', 'Food', NULL), (1102, '*LANDLORD*', 'Landlord', NULL, 'Main');
INSERT INTO NormalTrans VALUES (101, 'Main'), (102, 'Savings');
INSERT INTO NormalSubTrans VALUES (1201, 101, 'Food', 30.75, 'n1'), (1202, 102, 'Groceries', 12, 'n2');
INSERT INTO ReconcileHistory VALUES (1301, 'Main', 1000.5, '2/28/2024 00:00:00', '3/1/2024 00:00:00', 0), (1302, 'Savings', 9000, '2/28/2024 00:00:00', '3/1/2024 00:00:00', 1);
INSERT INTO Reminders VALUES ('Pay rent', 'monthly', -1, 0, 1, '3/5/2024 00:00:00'), ('Call bank', 'once', 0, -1, 2, '3/6/2024 00:00:00');
INSERT INTO RemindersSchedule VALUES (903, 'Pay rent'), (901, 'Call bank');
INSERT INTO Reports VALUES ('Account Summary', 'Account Summary', '', -1, 0, 0, 14, 10, 9, 1, NULL, NULL, 0, 0.5, 0.5, 0.5, 0.5, 0);
INSERT INTO Reports VALUES ('My Spending', 'Spending', 'mine', 0, 1, 3, 14, 10, 9, 0, '1/1/2024 00:00:00', '3/31/2024 00:00:00', 1, 0.5, 0.5, 0.5, 0.5, 0);
INSERT INTO Reports VALUES ('My Income', 'Income', 'mine too', 0, 2, 1, 12, 10, 8, 3, NULL, NULL, 0, 1, 1, 1, 1, 1);
INSERT INTO ReportAccounts VALUES (1401, 'My Spending', 'Main'), (1402, 'My Income', 'Savings');
INSERT INTO ReportAmounts VALUES (1501, 'My Spending', 1, 50.5, -1), (1502, 'My Income', 2, 100, 1);
INSERT INTO ReportEnvelopes VALUES (1601, 'My Spending', 'Food'), (1602, 'My Income', 'Groceries');
INSERT INTO ReportFields VALUES (1701, 'My Spending', 'Transactions', 'Payee', 'Payee', 120.5, -1, 1, 0, 0), (1702, 'My Income', 'Transactions', 'Amount', 'Amount', 80, -1, 2, 1, -1);
INSERT INTO GlobalGroupSortSubInfos VALUES (1801, 'Transactions', 'Payee', 1, 0, 0), (1802, 'Accounts', 'AccountName', 2, 1, 1);
INSERT INTO GlobalGroupSortInfos VALUES ('Transactions'), ('Accounts');
INSERT INTO ReportGroupSortInfos VALUES (1901, 'My Spending', 'Transactions', 'Payee', 'Payee', 1, 0, 0), (1902, 'My Income', 'Transactions', 'Date', 'Date', 2, 1, 1);
INSERT INTO Taxs VALUES (2001, 'Salary', 'Main', 'Food', 300.5, 1), (2002, 'Bonus', 'Savings', 'Groceries', 50, 0);
INSERT INTO ReportTransactions VALUES ('My Spending', 1, 0, 1, 0), ('My Income', 0, 1, 0, 1);
INSERT INTO ReportTransactionConditions VALUES (2101, 'My Spending', 'Payee', 'Grocer', -1), (2102, 'My Income', 'Memo', 'pay', 1);
INSERT INTO Triggers VALUES ('On salary', 'Salary', 2, '102', 1, -1), ('On rent', '102', 1, 'Bonus', 2, -1);
INSERT INTO Version VALUES (3, 5, 100);
