-- The blank new-version database. The host writes it out when the upgrader asks (UpdateMode.Decrypt).
CREATE TABLE AccountTypes (AccountTypeID INTEGER PRIMARY KEY AUTOINCREMENT, AccountType TEXT);
CREATE TABLE Accounts (AccountID INTEGER PRIMARY KEY AUTOINCREMENT, AccountName TEXT, AccountType INTEGER,
  OpeningDate DATETIME, OpeningBalance REAL, CurrentBalance REAL, Description TEXT, Institution TEXT,
  AccountNumber TEXT, Address TEXT, City TEXT, State TEXT, ZipCode TEXT, Website TEXT, Email TEXT,
  Phone TEXT, Fax TEXT, Visible INTEGER);
CREATE TABLE Transactions (TransactionID INTEGER PRIMARY KEY AUTOINCREMENT, IsOpening INTEGER,
  IsMemroized INTEGER, Type INTEGER, TrxDate DATETIME, Ref TEXT, Payee TEXT, CR TEXT, TrxMemo TEXT,
  AttachmentLen INTEGER, Dummy INTEGER);
CREATE TABLE AccountTransferTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  SourceAccountID INTEGER, TargetAccountID INTEGER, Amount REAL, CR TEXT, Tag TEXT);
CREATE TABLE Attachments (AttachmentID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  AttachmentLength INTEGER, AttachmentData BLOB, AttachmentName TEXT, NeedFix INTEGER);
CREATE TABLE Envelopes (EnvelopeID INTEGER PRIMARY KEY AUTOINCREMENT, EnvelopeName TEXT, Description TEXT,
  ParentEnvelopeID INTEGER, TaxRelated INTEGER, Display INTEGER, CurrentBalance REAL);
CREATE TABLE Budgets (BudgetID INTEGER PRIMARY KEY AUTOINCREMENT, BudgetName TEXT, AllocationType INTEGER,
  OverageEnvID INTEGER);
CREATE TABLE Allocators (AllocatorID INTEGER PRIMARY KEY AUTOINCREMENT, BudgetID INTEGER, EnvelopeID INTEGER,
  Amount REAL);
CREATE TABLE ArchiveTransactions (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  SourceAccountID INTEGER, SourceEnvelopeID INTEGER, ArchiveID TEXT, Amount REAL);
CREATE TABLE CheckingSerialNumberTracker (TrackID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INTEGER,
  EnvelopeID INTEGER, NextSerialNumber REAL);
CREATE TABLE EnvelopeTransferTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  SourceEnvelopeID INTEGER, TargetEnvelopeID INTEGER, Amount REAL, Tag TEXT);
CREATE TABLE Goals (GoalID INTEGER PRIMARY KEY AUTOINCREMENT, GoalName TEXT, AccountID INTEGER,
  EnvelopeID INTEGER, Amount REAL, TargetDate DATETIME, IntervalType INTEGER, ForecastType INTEGER);
CREATE TABLE HybridSubTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  TargetAccountID INTEGER, TargetEnvelopeID INTEGER, Amount REAL, Tag TEXT, CR TEXT);
CREATE TABLE HybridTrans (TransactionID INTEGER, SourceAccountID INTEGER, SourceEnvelopeID INTEGER);
CREATE TABLE IncomeSources (IncomeSourceID INTEGER PRIMARY KEY AUTOINCREMENT, IncomeSourceName TEXT,
  Description TEXT, Amount REAL, AccountID INTEGER, BudgetID INTEGER, Basis INTEGER, Scheduled INTEGER,
  AllocationType INTEGER);
CREATE TABLE Schedule (ScheduleID INTEGER PRIMARY KEY AUTOINCREMENT, AlreadyExecutedCount INTEGER,
  NextExecutedDate DATETIME, DataLen INTEGER, Data BLOB);
CREATE TABLE IncomeSourcesSchedule (ScheduleID INTEGER, IncomeSourceID INTEGER);
CREATE TABLE MacroTransactionRelation (MacroTransactionID INTEGER PRIMARY KEY AUTOINCREMENT,
  MainTransactionID INTEGER, RelatedTransactionID INTEGER, TransactionType INTEGER, TransactionStep INTEGER);
CREATE TABLE MemorizedTransSchedule (ScheduleID INTEGER, TransactionID INTEGER);
CREATE TABLE Payee (ID INTEGER PRIMARY KEY AUTOINCREMENT, Signature TEXT, PayeeName TEXT, MapType INTEGER,
  MapRule INTEGER, EntityID INTEGER);
CREATE TABLE NormalTrans (TransactionID INTEGER, SourceAccountID INTEGER);
CREATE TABLE NormalSubTrans (SubTransactionID INTEGER PRIMARY KEY AUTOINCREMENT, TransactionID INTEGER,
  TargetEnvelopeID INTEGER, Amount REAL, Tag TEXT);
CREATE TABLE ReconcileHistory (ReconcileID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INTEGER,
  ClosingBalance REAL, ClosingDate DATETIME, ReconcileDate DATETIME, Status INTEGER);
CREATE TABLE Reminders (ReminderID INTEGER PRIMARY KEY AUTOINCREMENT, ReminderName TEXT, Description TEXT,
  Scheduled INTEGER, Snooze INTEGER, SnoozeInterval INTEGER, SnoozeStart DATETIME);
CREATE TABLE RemindersSchedule (ScheduleID INTEGER, ReminderID INTEGER);
CREATE TABLE Reports (ReportID INTEGER PRIMARY KEY AUTOINCREMENT, ReportName TEXT, ReportTitle TEXT,
  Description TEXT, IsSystem INTEGER, ReportType INTEGER, TabPageMask INTEGER, TitleFontSize INTEGER,
  HeadingFontSize INTEGER, ColumnFontSize INTEGER, PresetDateType INTEGER, BeginDate DATETIME, EndDate DATETIME,
  ReportMode INTEGER, TopMargin REAL, BottomMargin REAL, RightMargin REAL, LeftMargin REAL, PageOrientation INTEGER);
CREATE TABLE ReportAccounts (ReportAccountID INTEGER PRIMARY KEY AUTOINCREMENT, ReportID INTEGER, AccountID INTEGER);
CREATE TABLE ReportAmounts (ReportAmountID INTEGER PRIMARY KEY AUTOINCREMENT, ReportID INTEGER,
  ConditionType INTEGER, ConditionAmount REAL, ConditionJoin INTEGER);
CREATE TABLE ReportEnvelopes (ReportEnvelopeID INTEGER PRIMARY KEY AUTOINCREMENT, ReportID INTEGER, EnvelopeID INTEGER);
CREATE TABLE ReportFields (ReportFieldID INTEGER PRIMARY KEY AUTOINCREMENT, ReportID INTEGER, TableName TEXT,
  FieldName TEXT, FieldDisplayName TEXT, FieldWidth REAL, FieldSelected INTEGER, FieldOrder INTEGER,
  FieldAlign INTEGER, FieldMust INTEGER);
CREATE TABLE GlobalGroupSortSubInfos (GroupSortSubInfoID INTEGER PRIMARY KEY AUTOINCREMENT, TableName TEXT,
  FieldName TEXT, FieldOrder INTEGER, OperateType INTEGER, OperateMode INTEGER);
CREATE TABLE GlobalGroupSortInfos (TableName TEXT);
CREATE TABLE ReportGroupSortInfos (ReportGroupSortID INTEGER PRIMARY KEY AUTOINCREMENT, ReportID INTEGER,
  TableName TEXT, FieldName TEXT, FieldDisplayName TEXT, FieldOrderIndex INTEGER, FieldOrderMode INTEGER,
  FieldOperatType INTEGER);
CREATE TABLE Taxs (TaxID INTEGER PRIMARY KEY AUTOINCREMENT, IncomeSourceID INTEGER, AccountID INTEGER,
  EnvelopeID INTEGER, Amount REAL, Type INTEGER);
CREATE TABLE ReportTransactions (ReportID INTEGER, DepositType INTEGER, ReductionType INTEGER,
  TransferType INTEGER, StatusType INTEGER);
CREATE TABLE ReportTransactionConditions (ReportTransactionConditionID INTEGER PRIMARY KEY AUTOINCREMENT,
  ReportID INTEGER, ConditionFieldName TEXT, ConditionFieldValue TEXT, ConditionJoin INTEGER);
CREATE TABLE Triggers (TriggerID INTEGER PRIMARY KEY AUTOINCREMENT, TriggerName TEXT, Catalyst INTEGER,
  CatalystType INTEGER, TrgrAction INTEGER, ActionType INTEGER, Enabled INTEGER);
CREATE TABLE Version (MajorVersion INTEGER, MinorVersion INTEGER, BuildNumber INTEGER);
INSERT INTO Reports (ReportName, ReportTitle, Description, IsSystem, ReportType, TabPageMask, TitleFontSize, HeadingFontSize,
  ColumnFontSize, PresetDateType, ReportMode, TopMargin, BottomMargin, RightMargin, LeftMargin, PageOrientation)
  VALUES ('Account Summary', 'Account Summary', '', -1, 0, 0, 14, 10, 9, 1, 0, 0.5, 0.5, 0.5, 0.5, 0);
