/*
 * Copies the tables of an existing database into a new temporary database and, unless an error was
 * logged, moves that file over the original while reporting progress to an optional host window.
 * Upgrade runs a fixed sequence of pairs: a GetAll method reads one source table into a list
 * field, then an Insert method converts each row, writes it to the target and usually returns a
 * Hashtable from source key to new ID, stored on Mappings. Later pairs read maps and _lastRptID
 * set by earlier ones, so the order matters. Each step catches and logs its own exceptions, and an
 * error sets _failed so that Apply discards the target.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;
using ADOX;
using ADODB;
using System.Data.OleDb;
using Microsoft.Win32;

using JalroLin.Data.DAO;
using JalroLin.Data.Mappings;
using Tables = JalroLin.Data.DAO.Tables;

namespace JalroLin
{
    /// <summary>
    /// Merge Database Operations
    /// </summary>
    [GuidAttribute("5A4101B9-E7A4-4319-BB52-A5BB3537D531")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Upgrader : IDBUpgrader
    {
        #region Class methos

        /// <summary>
        /// Constructor
        /// </summary>
        public Upgrader()
        {
        }

        #endregion

        #region Class Constant

        /// <summary>
        /// Start of the Windows private message range; 0x400 is 1024.
        /// </summary>
        const int WM_USER = 0x400;
        /// <summary>
        /// The one custom message used for every notification to the host window: 1024 + 1241 =
        /// 2265 (0x8D9). The kind of notification is told apart by the low word of wParam, which
        /// MakeLong fills from UpdateMode.
        /// </summary>
        const int CC_PDLG_PROGRESS	= (WM_USER + 1241);

        #endregion

        #region DLL imports

        /// <summary>
        /// Win32 SendMessage blocks until the window procedure has handled the message, which is
        /// why callers can free a string buffer as soon as it returns. Only an IntPtr lParam is
        /// declared, so plain numbers and string pointers both travel through this one signature.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

        #endregion

        /// <summary>
        /// Host window for progress messages. While it is IntPtr.Zero, every UI notification does
        /// nothing, but Log still records errors in _failed.
        /// </summary>
        private IntPtr _hWnd = IntPtr.Zero;
        /// <summary>
        /// Backing field for Instance. Upgrade overwrites it with the running object, so
        /// Instance.TargetConnection and the other properties read the values of the object doing
        /// the work.
        /// </summary>
        private static Upgrader _instance;

        /// <summary>
        /// Rows read from the source, one list per table. When a read throws, the assignment never
        /// happens and the list keeps its previous value. Each Insert method treats a null list the
        /// same as an empty one.
        /// </summary>
        private List<AccountsExDAO> _accountsEx;
        private List<NormalTransExDAO> _normTransEx;
        private List<AccountTransferTransExDAO> _accTrTransEx;
        private List<BudgetsExDAO> _budgetsEx;
        private List<AccountTypesExDAO> _accTypesEx;
        private List<AllocatorsExDAO> _allocEx;
        private List<ArchiveTransactionsExDAO> _archEx;
        private List<AttachmentsEXDAO> _attchEx;
        private List<CheckingSerialNumberTrackerExDAO> _csntx;
        private List<EnvelopesExDAO> _envEx;
        private List<EnvelopeTransferTransExDAO> _envtransEx;
        private List<GlobalGroupSortInfosExDAO> _ggsortEx;
        private List<GlobalGroupSortSubInfosExDAO> _ggsubEx;
        private List<GoalsExDAO> _goalEx;
        private List<HybridSubTransExDAO> _hstEx;
        private List<HybridTransExDAO> _htEx;
        private List<IncomeSourcesExDAO> _isourcesEx;
        private List<IncomeSourcesScheduleExDAO> _isrcscEx;
        private List<MacroTransactionRelationExDAO> _mtrEx;
        private List<MappingPayeesExDAO> _mpyEx;
        private List<MemorizedTransScheduleExDAO> _mtscEx;
        private List<NormalSubTransExDAO> _nstransEx;
        private List<ReconcileHistoryExDAO> _rhEx;
        private List<RemindersExDAO> _rmdEx;
        private List<RemindersScheduleExDAO> _rsEx;
        private List<ReportAccountsExDAO> _rpaEx;
        private List<ReportAmountsExDAO> _rpamtEx;
        private List<ReportEnvelopesExDAO> _rpeEx;
        private List<ReportFieldsExDAO> _rpfldEx;
        private List<ReportGroupSortInfosExDAO> _rpgsiEx;
        private List<ReportsExDAO> _rptEx;
        private List<ReportTransactionConditionsExDAO> _rtcEx;
        private List<ReportTransactionsExDAO> _rtransEx;
        private List<ScheduleExDAO> _shEx;
        private List<TaxsExDAO> _taxsEx;
        private List<TransactionsExDAO> _transEx;
        private List<TriggersExDAO> _trigEx;
        private List<VersionExDAO> _versEx;
        /// <summary>
        /// ReportID of the last row with a positive ID read from the target's existing Reports in
        /// InsertReports. The report detail steps copy only rows whose report maps above this
        /// value. Upgrade does not reset it between runs.
        /// </summary>
        private long _lastRptID;
        /// <summary>
        /// Set by Log for any Error entry and cleared at the start of Upgrade; Apply reads it to
        /// choose between discarding the target and replacing the source.
        /// </summary>
        private bool _failed;

        #region Instance

        /// <summary>
        /// Creates an object the first time it is read while none is stored. Upgrade then replaces
        /// the stored object with itself. The Insert methods read their connection strings through
        /// this property rather than through this.
        /// </summary>
        public static Upgrader Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Upgrader();
                }

                return _instance;
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Path of the database being upgraded. It is also the file Apply overwrites with the
        /// finished target.
        /// </summary>
        public string SourceDB 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Optional extra copy of the source. Apply deletes it before the move only when it holds a
        /// non-empty path.
        /// </summary>
        public string SourceTempDB 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Path of the new database. ProcessDestination sets it to a freshly created temporary
        /// file.
        /// </summary>
        public string TargetDB 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Connection string for the source file, built with the caller's password.
        /// </summary>
        public string SourceConnection 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Connection string for the target, built with a null password. The password is added only
        /// by SetTargetPassword, after every insert has run.
        /// </summary>
        public string TargetConnection 
        { 
            get; 
            set; 
        }

		/// <summary>
		/// Source-to-target key maps for the run, replaced with a fresh TableMaps at the start of
		/// each Upgrade. An Insert step that finds no source rows stores null in its map.
		/// </summary>
		public TableMaps Mappings 
		{
			get;
			set;
		}

        #endregion

        /// <summary>
        /// Reports a log line to the host window. When a window is attached, wParam carries
        /// UpdateMode.Log in the low word and the LogMode in the high word, and lParam points to
        /// the text.
        /// </summary>
        public void Log(LogMode lgMode, string txt)
        {
            IntPtr pstr = IntPtr.Zero;
            // Runs before the window check, so an error marks the whole run as failed even when no
            // UI is attached.
            if (LogMode.Error == lgMode) _failed = true;
            if (IntPtr.Zero != _hWnd)
            {
                // Copies the text into an unmanaged UTF-16 buffer. The buffer is freed as soon as
                // the synchronous send returns, so the window has to copy the text if it needs it
                // afterwards.
                pstr = Marshal.StringToHGlobalUni(txt);
                if (IntPtr.Zero != pstr)
                {
                    SendMessage(_hWnd, CC_PDLG_PROGRESS, MakeLong((short)UpdateMode.Log, (short)lgMode), pstr);
                    Marshal.FreeHGlobal(pstr);
                    pstr = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Upgrade Current Database Processing
        /// </summary>
        /// <param name="src">Source Database File Path</param>
        /// <param name="srcpwd">Password, NULL for no password</param>
        /// <returns>true: Success, false: Failed</returns>
        public bool Upgrade(IntPtr hWnd, string src, string srcpwd, string defaccount, string lastopenacount, ref long defaccid, ref long lastopenaccid, ref long defenvid)
        {
            // Stays false unless Apply succeeds. When the source file does not exist, all the work
            // is skipped and progress still jumps to 100.
            bool bReturn = false;
            try
            {
                // The window and the shared Instance must be set first: every progress call checks
                // _hWnd, and the Insert methods read connection strings through Instance.
                this._hWnd = hWnd;
                _instance = this;
                // Clears the error flag left by an earlier run on this object. The list fields and
                // _lastRptID are not cleared here.
                _failed = false;

                // Progress positions are fixed values from 1 to 100, sent after each step. They
                // are not computed from table sizes, so the bar can jump.
                SetPos(1);

                if (File.Exists(src))
                {
                    Message(Operation.Initialize, Tables.None);
                    SourceDB = src;
                    src = ProcessSource();
                    // The source connection carries the caller's password; a null srcpwd means the
                    // file has none.
                    SourceConnection = DbHelper.PrepareConnectionString(src, srcpwd);

                    SetPos(2);

                    // Creates the empty temporary target and stores its path in TargetDB, which
                    // the next statement needs to build TargetConnection.
                    ProcessDestination();

                    // The target is opened without a password for the whole copy;
                    // SetTargetPassword near the end adds one.
                    TargetConnection = DbHelper.PrepareConnectionString(TargetDB, null);

                    SetPos(3);

                    // A new TableMaps for each run, so key lookups never see maps from an earlier
                    // call.
                    Mappings = new TableMaps();

                    Message(Operation.Retrieve, Tables.AccountTypes);
                    GetAllAccountTypes();
                    SetPos(4);

                    Message(Operation.Upgrade, Tables.AccountTypes);
					// Account types are not inserted here. Their names are only mapped to
					// AccountType values, which needs the rows read in the previous step.
					Mappings.AccountTypesMaps = SetAccountTypesMapData();
					SetPos(5);

                    Message(Operation.Retrieve, Tables.Accounts);
                    GetAllAccountsData();
                    SetPos(6);

                    Message(Operation.Insert, Tables.Accounts);
                    // The accounts map goes from account name to new AccountID. The caller's
                    // default and last-open account names are resolved against it after Apply.
                    Mappings.AccountsMaps = InsertAccounts();
                    SetPos(7);

                    Message(Operation.Retrieve, Tables.Transactions);
                    GetAllTransactionsData();
                    SetPos(8);

                    Message(Operation.Insert, Tables.Transactions);
                    Mappings.TransactionsMaps = InsertTransactions();
                    SetPos(9);

                    Message(Operation.Retrieve, Tables.AccountTransferTrans);
                    GetAllAccountTransferTransData();
                    SetPos(10);

                    Message(Operation.Insert, Tables.AccountTransferTrans);
                    Mappings.AccountTransferTransMaps = InsertAccountTransferTrans();
                    SetPos(11);

                    Message(Operation.Retrieve, Tables.Attachments);
                    GetAllAttachmentsData();
                    SetPos(12);

                    Message(Operation.Insert, Tables.Attachments);
                    Mappings.AttachmentsMaps = InsertAttachments();
                    SetPos(13);

                    Message(Operation.Retrieve, Tables.Envelopes);
                    GetAllEnvelopesData();
                    SetPos(14);

                    Message(Operation.Insert, Tables.Envelopes);
                    //
                    //  Register Default Envelope Record ID to 1
                    //
                    ResetAutoNumber("Envelopes", "EnvelopeID", 1);
                    // InsertEnvelopes stores its own name map on Mappings and returns the new ID
                    // of the Unassigned envelope, which goes straight to the caller through
                    // defenvid.
                    defenvid = InsertEnvelopes();
                    SetPos(15);

                    Message(Operation.Retrieve, Tables.Budgets);
                    GetAllBudgetsData();
                    SetPos(16);

                    Message(Operation.Insert, Tables.Budgets);
                    Mappings.BudgetMaps = InsertBudgets();
                    SetPos(17);

                    Message(Operation.Retrieve, Tables.Allocators);
                    GetAllAllocatorsData();
                    SetPos(18);

                    Message(Operation.Insert, Tables.Allocators);
                    Mappings.AllocatorsMaps = InsertAllocators();
                    SetPos(19);

                    Message(Operation.Retrieve, Tables.ArchiveTransactions);
                    GetAllArchiveTransData();
                    SetPos(20);

                    Message(Operation.Insert, Tables.ArchiveTransactions);
                    Mappings.ArchiveTransMaps = InsertArchs();
                    SetPos(21);


                    Message(Operation.Retrieve, Tables.CheckingSerialNumberTracker);
                    GetAllCheckingSerialNumberTrackerData();
                    SetPos(22);

                    Message(Operation.Insert, Tables.CheckingSerialNumberTracker);
                    Mappings.CheckingSerialNumberTrackerMaps = InsertCSNTracker();
                    SetPos(23);

                    Message(Operation.Retrieve, Tables.EnvelopeTransferTrans);
                    GetAllEnvelopeTransData();
                    SetPos(24);

                    Message(Operation.Insert, Tables.EnvelopeTransferTrans);
                    Mappings.EnvelopeTransMaps = InsertEnvelopeTrans();
                    SetPos(25);

                    Message(Operation.Retrieve, Tables.Goals);
                    GetAllGoalsData();
                    SetPos(28);

                    Message(Operation.Insert, Tables.Goals);
                    Mappings.GoalsMaps = InsertGoals();
                    SetPos(29);

                    Message(Operation.Retrieve, Tables.HybridSubTrans);
                    GetAllHybridSubTransData();
                    SetPos(30);

                    Message(Operation.Insert, Tables.HybridSubTrans);
                    Mappings.HybridSubTransMaps = InsertHybridSubTrans();
                    SetPos(31);

                    Message(Operation.Retrieve, Tables.HybridTrans);
                    GetAllHybridTransData();
                    SetPos(32);

                    Message(Operation.Insert, Tables.HybridTrans);
                    // This step and several others below (IncomeSourcesSchedule,
                    // MemorizedTransSchedule, NormalTrans, RemindersSchedule,
                    // GlobalGroupSortInfos, ReportTransactions) produce no map, so their Insert
                    // methods are called only for the rows they write.
                    InsertHybridTrans();
                    SetPos(33);

                    Message(Operation.Retrieve, Tables.IncomeSources);
                    GetAllIncomeSourcesData();
                    SetPos(34);

                    Message(Operation.Insert, Tables.IncomeSources);
                    Mappings.IncomeSourcesMaps = InsertIncomeSources();
                    SetPos(35);

					Message(Operation.Retrieve, Tables.Schedule);
					GetAllScheduleData();
					SetPos(36);

					Message(Operation.Insert, Tables.Schedule);
					// Schedule rows are written before IncomeSourcesSchedule,
					// MemorizedTransSchedule and RemindersSchedule, which come later in this
					// sequence.
					Mappings.ScheduleMaps = InsertSchedule();
					SetPos(37);

                    Message(Operation.Retrieve, Tables.IncomeSourcesSchedule);
                    GetAllIncomeSourcesScheduleData();
                    SetPos(38);

                    Message(Operation.Insert, Tables.IncomeSourcesSchedule);
                    InsertIncomeSourcesSchedule();
                    SetPos(39);

                    Message(Operation.Retrieve, Tables.MacroTransactionRelation);
                    GetAllMTRelationData();
                    SetPos(40);

                    Message(Operation.Insert, Tables.MacroTransactionRelation);
                    Mappings.MTRelationMaps = InsertMTRelation();
                    SetPos(41);

                    Message(Operation.Retrieve, Tables.MemorizedTransSchedule);
                    GetAllMemorizedTransScheduleData();
                    SetPos(42);

                    Message(Operation.Insert, Tables.MemorizedTransSchedule);
                    InsertMemorizedTransSchedule();
                    SetPos(43);

                    Message(Operation.Retrieve, Tables.MappingPayees);
                    GetAllMappingPayeesData();
                    SetPos(44);

                    Message(Operation.Insert, Tables.MappingPayees);
                    // Besides copying rows, InsertPayee drops MappingPayees from the source
                    // database and imports payee names from the registry before returning.
                    Mappings.MappingPayeesMaps = InsertPayee();
                    SetPos(45);

                    Message(Operation.Retrieve, Tables.NormalTrans);
                    GetAllNormalTransData();
                    SetPos(46);

                    Message(Operation.Insert, Tables.NormalTrans);
                    InsertNormalTran();
                    SetPos(47);

                    Message(Operation.Retrieve, Tables.NormalSubTrans);
                    GetAllNormalSubTransData();
                    SetPos(48);

                    Message(Operation.Insert, Tables.NormalSubTrans);
                    Mappings.NormalSubTransMaps = InsertNormalSubTrans();
                    SetPos(49);

                    Message(Operation.Retrieve, Tables.ReconcileHistory);
                    GetAllReconcileHistoryData();
                    SetPos(50);

                    Message(Operation.Insert, Tables.ReconcileHistory);
                    Mappings.ReconcileHistoryMaps = InsertReconcileHistory();
                    SetPos(51);

                    Message(Operation.Retrieve, Tables.Reminders);
                    GetAllRemindersData();
                    SetPos(52);

                    Message(Operation.Insert, Tables.Reminders);
                    Mappings.RemindersMaps = InsertReminders();
                    SetPos(53);

                    Message(Operation.Retrieve, Tables.RemindersSchedule);
                    GetAllRemidersScheduleData();
                    SetPos(54);

                    Message(Operation.Insert, Tables.RemindersSchedule);
                    InsertRemindersSchedule();
                    SetPos(55);

                    Message(Operation.Retrieve, Tables.Reports);
                    GetAllReportsData();
                    SetPos(56);

                    Message(Operation.Insert, Tables.Reports);
                    // Must run before the report detail tables. InsertReports fills ReportsMaps
                    // and _lastRptID, which ReportFields, ReportGroupSortInfos and
                    // ReportTransactions read to choose which rows to copy.
                    Mappings.ReportsMaps = InsertReports();
                    SetPos(57);

                    Message(Operation.Retrieve, Tables.ReportAccounts);
                    GetAllReportAccountsData();
                    SetPos(58);

                    Message(Operation.Insert, Tables.ReportAccounts);
                    Mappings.ReportAccountsMaps = InsertReportAccounts();
                    SetPos(59);

                    Message(Operation.Retrieve, Tables.ReportAmounts);
                    GetAllReportAmountsData();
                    SetPos(60);

                    Message(Operation.Insert, Tables.ReportAmounts);
                    Mappings.ReportAmountsMaps = InsertReportAmounts();
                    SetPos(61);

                    Message(Operation.Retrieve, Tables.ReportEnvelopes);
                    GetAllReportEnvelopesData();
                    SetPos(62);

                    Message(Operation.Insert, Tables.ReportEnvelopes);
                    Mappings.ReportEnvelopesMaps = InsertReportEnvelopes();
                    SetPos(63);

                    Message(Operation.Retrieve, Tables.ReportFields);
                    GetAllReportFieldsData();
                    SetPos(64);

                    Message(Operation.Insert, Tables.ReportFields);
                    Mappings.ReportFieldsMaps = InsertReportFields();
                    SetPos(65);

                    Message(Operation.Retrieve, Tables.GlobalGroupSearchSubInfos);
                    GetAllGroupSubInfosData();
                    SetPos(66);

                    Message(Operation.Insert, Tables.GlobalGroupSearchSubInfos);
                    // The sub-info map of source GroupSortSubInfoID to new ID is stored as
                    // Mappings.GroupSubInfos, and GlobalGroupSortInfos follow in the next step.
                    Mappings.GroupSubInfos = InsertGlobalSubInfo();
                    SetPos(67);

                    Message(Operation.Retrieve, Tables.GlobalGroupSortInfos);
                    GetAllGroupSortInfosData();
                    SetPos(68);

                    Message(Operation.Insert, Tables.GlobalGroupSortInfos);
                    InsertGlobalSortInfo();
                    SetPos(69);

                    Message(Operation.Retrieve, Tables.ReportGroupSortInfos);
                    GetAllReportGroupSortInfosData();
                    SetPos(70);

                    Message(Operation.Insert, Tables.ReportGroupSortInfos);
                    Mappings.ReportGroupSortInfosMaps = InsertReportGroupSortInfos();
                    SetPos(71);

                    Message(Operation.Retrieve, Tables.Taxs);
                    GetAllTaxsData();
                    SetPos(72);

                    Message(Operation.Insert, Tables.Taxs);
                    Mappings.TaxMaps = InsertTaxs();
                    // Positions jump from 72 to 74 and then to 80, because the values are fixed by
                    // hand.
                    SetPos(74);

                    Message(Operation.Retrieve, Tables.ReportTransactions);
                    GetAllReportTransactionsData();
                    SetPos(80);

                    Message(Operation.Insert, Tables.ReportTransactions);
                    InsertReportTransactions();
                    SetPos(81);

                    Message(Operation.Retrieve, Tables.ReportTransactionConditions);
                    GetAllReportTransactionConditionsData();
                    SetPos(82);

                    Message(Operation.Insert, Tables.ReportTransactionConditions);
                    Mappings.ReportTransactionConditionsMaps = InsertReportTransactionConditions();
                    SetPos(84);

                    Message(Operation.Retrieve, Tables.Triggers);
                    GetAllTriggersData();
                    SetPos(86);

                    Message(Operation.Insert, Tables.Triggers);
                    Mappings.TriggersMaps = InsertTriggers();
                    SetPos(88);

                    // Any non-null password enters this branch, but SetTargetPassword does nothing
                    // for an empty string. It runs after all inserts because it opens the target
                    // exclusively and changes the password the earlier connection strings were
                    // built without.
                    if (null != srcpwd)
                    {
                        SetTargetPassword(srcpwd);
                        SetPos(92);
                    }

                    Message(Operation.Finalize, Tables.None);

                    // Apply either deletes the target after a logged error or moves it over the
                    // source. Its result is the value Upgrade returns.
                    bReturn = Apply();
                    SetPos(94);

                    // Looks up the caller's account names in the name-to-ID map. A name missing
                    // from the map yields null, which Convert.ToInt64 turns into 0. These lookups
                    // run after Apply, so an exception here is only logged and changes neither the
                    // file nor the return value.
                    defaccid = Convert.ToInt64(Mappings.AccountsMaps[defaccount]);
                    lastopenaccid = Convert.ToInt64(Mappings.AccountsMaps[lastopenacount]);

                    SetPos(96);
                }
                SetPos(100);
            }
            catch (Exception ex)
            {
                // An exception that escapes a step ends the sequence here. Logging it sets
                // _failed. When this happens before Apply, Apply never runs, so the source is not
                // replaced.
                Log(LogMode.Error, "[Upgrader::Upgrade] " + ex.Message);
                // Only the accounts list is cleared here; the other list fields keep their rows.
                _accountsEx = null;
            }

            return bReturn;
        }

        #region Process UI Messages

        /// <summary>
        /// Tells the window which operation and table come next. wParam packs UpdateMode.Info in
        /// the low word and the Operation in the high word, and lParam carries the Tables value as
        /// a plain number, not a pointer.
        /// </summary>
        private void Message(Operation o, Tables t)
        {
            if (IntPtr.Zero != _hWnd)
            {
                SendMessage(_hWnd, CC_PDLG_PROGRESS, MakeLong((short)UpdateMode.Info, (short)o), (int)(t));
            }
        }

        /// <summary>
        /// Sends a progress position: UpdateMode.Position in the low word, 0 in the high word and
        /// the position in lParam.
        /// </summary>
        private void SetPos(int iPos)
        {
            if (IntPtr.Zero != _hWnd)
            {
                SendMessage(_hWnd, CC_PDLG_PROGRESS, MakeLong((short)UpdateMode.Position, 0), iPos);
            }
        }

        /// <summary>
        /// Sends a file path to the window with UpdateMode.Encrypt or UpdateMode.Decrypt in the low
        /// word. The UTF-16 buffer exists only for the duration of the synchronous send.
        /// </summary>
        private void Encrypt(bool encrypt, string file)
        {
            IntPtr pfile = IntPtr.Zero;

            if (IntPtr.Zero != _hWnd)
            {
                pfile = Marshal.StringToHGlobalUni(file);
                if (IntPtr.Zero != pfile)
                {
                    SendMessage(_hWnd, CC_PDLG_PROGRESS, MakeLong(encrypt ? (short)UpdateMode.Encrypt : (short)UpdateMode.Decrypt, 0), pfile);
                    Marshal.FreeHGlobal(pfile);
                    pfile = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Same pattern as Encrypt, but with UpdateMode.SetDestination in the low word and the path
        /// buffer freed after the send.
        /// </summary>
        private void SetDestination(string file)
        {
            IntPtr pfile = IntPtr.Zero;

            if (IntPtr.Zero != _hWnd)
            {
                pfile = Marshal.StringToHGlobalUni(file);
                if (IntPtr.Zero != pfile)
                {
                    SendMessage(_hWnd, CC_PDLG_PROGRESS, MakeLong((short)UpdateMode.SetDestination, 0), pfile);
                    Marshal.FreeHGlobal(pfile);
                    pfile = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Same pattern as SetDestination, using UpdateMode.SetSource.
        /// </summary>
        private void SetSource(string file)
        {
            IntPtr pfile = IntPtr.Zero;

            if (IntPtr.Zero != _hWnd)
            {
                pfile = Marshal.StringToHGlobalUni(file);
                if (IntPtr.Zero != pfile)
                {
                    SendMessage(_hWnd, CC_PDLG_PROGRESS, MakeLong((short)UpdateMode.SetSource, 0), pfile);
                    Marshal.FreeHGlobal(pfile);
                    pfile = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Packs two 16-bit values into one int, low word first. Casting lowPart to ushort keeps a
        /// negative value from filling the high word with sign bits: MakeLong(-1, 2) is 0x0002FFFF
        /// (196607), not -1. Another example: MakeLong(3, 5) = (5 &lt;&lt; 16) | 3 = 327683
        /// (0x00050003).
        /// </summary>
        private int MakeLong(short lowPart, short highPart)
        {
            return (int)(((ushort)lowPart) | (uint)(highPart << 16));
        }

        #endregion

        /// <summary>
        /// Sets a database password on the target with the Jet/Access statement ALTER DATABASE
        /// PASSWORD new old, where the old password is given as NULL because the target was created
        /// without one. A null or empty password skips the statement and returns false. Failures
        /// are logged as errors.
        /// </summary>
        private bool SetTargetPassword(string password)
        {
            bool bReturn = false;
            string sql = null;
            OleDbConnection cnn = null;
			OleDbCommand cmd = null;

            try
            {
                if (null != password && 0 < password.Length)
                {
                    // Appending DbHelper.EXCLUSIVE_MODE opens the target exclusively for the
                    // password change. This connection string stays the current DbHelper setting
                    // until the next SetConnection call.
                    DbHelper.SetConnection(Instance.TargetConnection + DbHelper.EXCLUSIVE_MODE);
					cnn = DbHelper.GetConnection();

                    sql = "ALTER DATABASE PASSWORD [" + password + "] NULL";
					cmd = new OleDbCommand(sql, cnn);
					cmd.ExecuteNonQuery();

                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
				Log(LogMode.Error, "[Upgrader::SetTargetPassword] " + ex.Message);
            }
            finally
            {
                // Closing the connection here means the target file is no longer held open when
                // Apply moves it.
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Returns SourceDB unchanged as the path Upgrade opens, so the source is read in place.
        /// </summary>
        private string ProcessSource()
        {
            string path = null;

            try
            {
				path = SourceDB;
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader::ProcessSource] " + ex.Message);
            }

            return path;
        }

        /// <summary>
        /// Creates the target with Path.GetTempFileName, which reserves a unique name in the temp
        /// folder and creates an empty file there. The path is then sent to the window with
        /// UpdateMode.Decrypt (encrypt is false) and stored in TargetDB. If any of this throws,
        /// TargetDB keeps its earlier value and the error is logged.
        /// </summary>
        private bool ProcessDestination()
        {
            bool bResult = false;
			string path = null;

			try
            {
				path = Path.GetTempFileName();
                Encrypt(false, path);
                TargetDB = path;
                bResult = true;
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader::ProcessDestination] " + ex.Message);
            }

            return bResult;
        }

        /// <summary>
        /// Final step of a run. The _failed check comes before any file operation, so one logged
        /// error anywhere in the run discards all the work.
        /// </summary>
        private bool Apply()
        {
            bool bReturn = false;

            try
            {
                // after a failed step (logged as an error) the old file stays as it is
                if (_failed)
                {
                    // If this delete throws, the exception is caught below and logged, which sets
                    // _failed again, and the method returns false.
                    File.Delete(TargetDB);
                    return bReturn;
                }
                // The separate source copy, when there is one, is removed before the move so it
                // does not remain after the source is replaced.
                if (null != SourceTempDB && 0 < SourceTempDB.Length)
                {
                    File.Delete(SourceTempDB);
                }
                // replaces the old file in one step: a failed move leaves it in place
                File.Move(TargetDB, SourceDB, true);
                bReturn = true;
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:Apply] " + ex.Message);
            }

            return bReturn;
        }

		/// <summary>
		/// Maps account type names from the source AccountTypes rows to AccountType values, keyed
		/// by the exact source strings. 'Credit' maps to CreditCard and 'Loan/Mortgage' to
		/// Mortgage. Names that match no case, including null, are skipped. A duplicate name makes
		/// Add throw, and a null _accTypesEx makes the foreach throw; either way the error is
		/// logged and the partly filled table is returned.
		/// </summary>
		private Hashtable SetAccountTypesMapData()
		{
			Hashtable htable = null;

			try
			{
				htable = new Hashtable();

				foreach (AccountTypesExDAO dao in _accTypesEx)
				{
					switch (dao.AccountType)
					{
						case "Cash":
							htable.Add("Cash", AccountType.Cash);
							break;
						case "Checking":
							htable.Add("Checking", AccountType.Checking);
							break;
						case "Credit":
							htable.Add("Credit", AccountType.CreditCard);
							break;
						case "Investment":
							htable.Add("Investment", AccountType.Investment);
							break;
						case "Loan/Mortgage":
							htable.Add("Loan/Mortgage", AccountType.Mortgage);
							break;
						case "Saving":
							htable.Add("Saving", AccountType.Saving);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Log(LogMode.Error, "[Upgrader:SetAccountTypesMapData] " + ex.Message);
			}

			return htable;
		}

        #region Accounts
        /// <summary>
        /// Reads every source Accounts row through DAO.GetAllRows. A failure is logged as an error,
        /// which later makes Apply discard the target.
        /// </summary>
        private void GetAllAccountsData()
        {
            try
            {
                _accountsEx = DAO.GetAllRows<AccountsExDAO>("Accounts");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllAccountsData] " + ex.Message);
            }
        }


        /// <summary>
        /// Inserts each source account into the target and maps account Name to the new AccountID.
        /// Rows whose Insert returns false, or that come back without a positive ID, are left out
        /// of the map with no log entry. Two accounts with the same name make Add throw, which ends
        /// the loop and logs an error.
        /// </summary>
        private Hashtable InsertAccounts()
        {
            AccountsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _accountsEx && 0 < _accountsEx.Count)
                {
                    // DbHelper keeps a single current connection string. Each Insert method points
                    // it at the target before taking a connection, because InsertPayee and
                    // SetTargetPassword switch it to other strings.
                    DbHelper.SetConnection(Instance.TargetConnection);
                    htable = new Hashtable();

                    // One connection serves the whole table and is closed in finally, whether the
                    // loop completes or throws.
                    cnn = DbHelper.GetConnection();
                    foreach (AccountsExDAO exdao in _accountsEx)
                    {
                        dao = new AccountsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            // Only rows with a positive new ID are mapped, so a later lookup for
                            // the name of a row left out returns null.
                            if (0 < dao.AccountID)
							{
                                htable.Add(exdao.Name, dao.AccountID);
							}
                        }
                    }
                }
                else
                {
                    // An empty or unread source table is logged as Information, which does not set
                    // _failed, and the method returns null. The default-account lookups in Upgrade
                    // then index a null map, throw, and are logged.
                    Log(LogMode.Information, "[Upgrader:InsertAccounts] No data in Accounts");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertAccounts] " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region AccountTransferTrans
        private void GetAllAccountTransferTransData()
        {
            try
            {
                _accTrTransEx = DAO.GetAllRows<AccountTransferTransExDAO>("AccountTransferTrans");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllAccountTransferTransData] " + ex.Message);
            }
        }

        /// <summary>
        /// Copies AccountTransferTrans rows and maps each source SubTransactionID to the
        /// SubTransactionID of the inserted row, which is read from the target DAO after Insert.
        /// The keys are source IDs, so a repeated source ID throws on Add.
        /// </summary>
        private Hashtable InsertAccountTransferTrans()
        {
            AccountTransferTransDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _accTrTransEx && 0 < _accTrTransEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    htable = new Hashtable();

                    cnn = DbHelper.GetConnection();
                    foreach (AccountTransferTransExDAO exdao in _accTrTransEx)
                    {
                        dao = new AccountTransferTransDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.SubTransactionID)
							{
                                htable.Add(exdao.SubTransactionID, dao.SubTransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertAccountTransferTrans] No data in AccountTransferTrans");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertAccountTransferTrans] " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion AccountTransferTrans

        #region AccountTypes
        /// <summary>
        /// Reads AccountTypes rows. Upgrade uses them only to build the type-name map in
        /// SetAccountTypesMapData.
        /// </summary>
        private void GetAllAccountTypes()
        {
            try
            {
                _accTypesEx = DAO.GetAllRows<AccountTypesExDAO>("AccountTypes");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllAccountTypes] " + ex.Message);
            }
        }

        /// <summary>
        /// Same insert-and-map pattern as InsertAccounts, keyed by the AccountType name string, so
        /// a repeated type name throws on Add.
        /// </summary>
        private Hashtable InsertAccountTypes()
        {
            AccountTypesDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _accTypesEx && 0 < _accTypesEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    htable = new Hashtable();

                    cnn = DbHelper.GetConnection();
                    foreach (AccountTypesExDAO exdao in _accTypesEx)
                    {
                        dao = new AccountTypesDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.AccountTypeID)
							{
                                htable.Add(exdao.AccountType, dao.AccountTypeID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertAccountTypes] No data in AccountTypes");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertAccountTypes] " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Allocators
        private void GetAllAllocatorsData()
        {
            try
            {
                _allocEx = DAO.GetAllRows<AllocatorsExDAO>("Allocators");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllAllocatorsData] " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source AllocatorID to new AllocatorID after each successful insert. Empty input
        /// logs Information and returns null.
        /// </summary>
        private Hashtable InsertAllocators()
        {
            AllocatorsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _allocEx && 0 < _allocEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    htable = new Hashtable();

                    cnn = DbHelper.GetConnection();
                    foreach (AllocatorsExDAO exdao in _allocEx)
                    {
                        dao = new AllocatorsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.AllocatorID)
							{
                                htable.Add(exdao.AllocatorID, dao.AllocatorID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertAllocators] No data in Allocators");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertAllocators] " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ArchiveTransactions
        private void GetAllArchiveTransData()
        {
            try
            {
                _archEx = DAO.GetAllRows<ArchiveTransactionsExDAO>("ArchiveTransactions");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllArchiveTransData] " + ex.Message);
            }
        }

        /// <summary>
        /// Archive rows are mapped by SubTransactionID, from source ID to new ID, like the other
        /// transaction-part tables.
        /// </summary>
        private Hashtable InsertArchs()
        {
            ArchiveTransactionsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _archEx && 0 < _archEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    htable = new Hashtable();

                    cnn = DbHelper.GetConnection();
                    foreach (ArchiveTransactionsExDAO exdao in _archEx)
                    {
                        dao = new ArchiveTransactionsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.SubTransactionID)
							{
                                htable.Add(exdao.SubTransactionID, dao.SubTransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertArchs] No data in ArchiveTransactions");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertArchs]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Attachments
        /// <summary>
        /// Returns true even when the read throws, so the outcome has to be judged by _failed, not
        /// by the result.
        /// </summary>
        private bool GetAllAttachmentsData()
        {
            try
            {
                _attchEx = DAO.GetAllRows<AttachmentsEXDAO>("Attachments");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllAttachmentsData]  " + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Maps source AttachmentID to new AttachmentID.
        /// </summary>
        private Hashtable InsertAttachments()
        {
            AttachmentsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _attchEx && 0 < _attchEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    htable = new Hashtable();

                    cnn = DbHelper.GetConnection();
                    foreach (AttachmentsEXDAO exdao in _attchEx)
                    {
                        dao = new AttachmentsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.AttachmentID)
							{
                                htable.Add(exdao.AttachmentID, dao.AttachmentID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertAttachments] No data in Attachments");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertAttachments]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Budgets
        /// <summary>
        /// Like GetAllAttachmentsData, this returns true whether or not the read succeeded.
        /// </summary>
        private bool GetAllBudgetsData()
        {
            try
            {
                _budgetsEx = DAO.GetAllRows<BudgetsExDAO>("Budgets");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllBudgetsData]  " + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Budgets are keyed by BudgetName rather than by ID, so two source budgets with the same
        /// name make Add throw and end the step with an error.
        /// </summary>
        private Hashtable InsertBudgets()
        {
            BudgetsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _budgetsEx && 0 < _budgetsEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();

                    foreach (BudgetsExDAO exdao in _budgetsEx)
                    {
                        dao = new BudgetsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.BudgetID)
							{
                                htable.Add(exdao.BudgetName, dao.BudgetID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertBudgets] No data in Budgets");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertBudgets]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region CheckingSerialNumberTracker
        private void GetAllCheckingSerialNumberTrackerData()
        {
            try
            {
                _csntx = DAO.GetAllRows<CheckingSerialNumberTrackerExDAO>("CheckingSerialNumberTracker");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllCheckingSerialNumberTrackerData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source TrackID to new TrackID for CheckingSerialNumberTracker rows.
        /// </summary>
        private Hashtable InsertCSNTracker()
        {
            CheckingSerialNumberTrackerDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _csntx && 0 < _csntx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();

                    foreach (CheckingSerialNumberTrackerExDAO exdao in _csntx)
                    {
                        dao = new CheckingSerialNumberTrackerDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.TrackID)
							{
                                htable.Add(exdao.TrackID, dao.TrackID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertCSNTracker] No data in CheckingSerialNumberTracker");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertCSNTracker]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Envelopes
        /// <summary>
        /// Reads Envelopes sorted by ParentEnvelopeName. InsertEnvelopes does not depend on this
        /// order for parent links, because it resolves them in a second pass.
        /// </summary>
        private void GetAllEnvelopesData()
        {
            try
            {
                _envEx = DAO.GetAllRows<EnvelopesExDAO>("Envelopes", " ORDER BY ParentEnvelopeName");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllEnvelopesData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the target's envelopes. It deletes every target envelope except Unassigned,
        /// inserts the source envelopes, then links parents in a second pass once every envelope
        /// has its new ID. It returns the new ID of Unassigned, or 0 when the source has no
        /// envelopes or a step throws.
        /// </summary>
        private long InsertEnvelopes()
        {
            long defenvid = 0;
            EnvelopesDAO dao = null;
            OleDbConnection cnn = null;
            //
            //  Default Envelope Name
            //
            string unenvlop = "Unassigned";
            Hashtable htableenv = null;

            try
            {
                if (null != _envEx && 0 < _envEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);

                    cnn = DbHelper.GetConnection();
                    // The WHERE text keeps the target's row named Unassigned and removes all the
                    // others before the source rows go in.
                    DAO.Delete("Envelopes", 
                                cnn,
                                "EnvelopeName <> '" + unenvlop + "'");
                    // The name map is created here, not in Upgrade. The entry for the empty name
                    // makes a lookup with an empty name return 0 instead of null.
                    Mappings.EnvelopesMaps = new Hashtable();
                    Mappings.EnvelopesMaps.Add("", 0);

                    htableenv = new Hashtable();
                    foreach (EnvelopesExDAO exdao in _envEx)
                    {
                        dao = new EnvelopesDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.EnvelopeID)
							{
                                Mappings.EnvelopesMaps.Add(exdao.EnvelopeName, dao.EnvelopeID);
                                // The inserted DAO is kept by name so that the second pass can
                                // update the same row object with its parent ID.
                                htableenv.Add(exdao.EnvelopeName, dao);
							}
                        }
                    }

                    // A child may be inserted before its parent, so parent IDs can only be filled
                    // in after every envelope has a new ID. Example: if 'Food' with parent 'Home'
                    // is inserted as ID 7 before 'Home' gets ID 9, this pass sets Food's
                    // ParentEnvelopeID to 9 and saves it with UpdateParentID.
                    foreach (EnvelopesExDAO exdao in _envEx)
                    {
                        // An envelope whose insert failed has no entry here, so dao is null, the
                        // next line throws, and the step ends with a logged error.
                        dao = htableenv[exdao.EnvelopeName] as EnvelopesDAO;
                        // Updates only rows that still have parent ID 0 and a non-empty parent
                        // name. A parent name missing from the map gives null, which
                        // Convert.ToInt64 turns into 0.
                        if (0 == dao.ParentEnvelopeID && 
                            null != exdao.ParentEnvelopeName && 
                            0 < exdao.ParentEnvelopeName.Length)
                        {
                            dao.ParentEnvelopeID = Convert.ToInt64(Mappings.EnvelopesMaps[exdao.ParentEnvelopeName]);
                            dao.UpdateParentID(cnn);
                        }
                    }

                    // The cast unboxes the stored ID. If no envelope named Unassigned was
                    // inserted, the lookup returns null, the cast throws, and the step logs an
                    // error and returns 0.
                    defenvid = (long)Mappings.EnvelopesMaps[unenvlop];
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertEnvelopes] No data in Envelopes");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertEnvelopes]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return defenvid;
        }
        #endregion

        #region EnvelopeTransferTrans
        private void GetAllEnvelopeTransData()
        {
            try
            {
                _envtransEx = DAO.GetAllRows<EnvelopeTransferTransExDAO>("EnvelopeTransferTrans");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllEnvelopeTransData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source SubTransactionID to new SubTransactionID for EnvelopeTransferTrans rows.
        /// </summary>
        private Hashtable InsertEnvelopeTrans()
        {
            EnvelopeTransferTransDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _envtransEx && 0 < _envtransEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (EnvelopeTransferTransExDAO exdao in _envtransEx)
                    {
                        dao = new EnvelopeTransferTransDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.SubTransactionID)
							{
                                htable.Add(exdao.SubTransactionID, dao.SubTransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertEnvelopeTrans] No data in EnvelopeTransferTrans");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertEnvelopeTrans]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region GlobalGroupSortInfos
        private void GetAllGroupSortInfosData()
        {
            try
            {
                _ggsortEx = DAO.GetAllRows<GlobalGroupSortInfosExDAO>("GlobalGroupSortInfos");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllGroupSortInfosData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts GlobalGroupSortInfos rows without recording IDs or checking each Insert result,
        /// and returns true in every case.
        /// </summary>
        private bool InsertGlobalSortInfo()
        {
            GlobalGroupSortInfosDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _ggsortEx && 0 < _ggsortEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (GlobalGroupSortInfosExDAO exdao in _ggsortEx)
                    {
                        dao = new GlobalGroupSortInfosDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertGlobalSortInfo] No data in GlobalGroupSortInfos");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertGlobalSortInfo]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return true;
        }
        #endregion

        #region GlobalGroupSortSubInfos
        private void GetAllGroupSubInfosData()
        {
            try
            {
                _ggsubEx = DAO.GetAllRows<GlobalGroupSortSubInfosExDAO>("GlobalGroupSortSubInfos");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllGroupSubInfosData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source GroupSortSubInfoID to new GroupSortSubInfoID.
        /// </summary>
        private Hashtable InsertGlobalSubInfo()
        {
            GlobalGroupSortSubInfosDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _ggsubEx && 0 < _ggsubEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (GlobalGroupSortSubInfosExDAO exdao in _ggsubEx)
                    {
                        dao = new GlobalGroupSortSubInfosDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.GroupSortSubInfoID)
							{
                                htable.Add(exdao.GroupSortSubInfoID, dao.GroupSortSubInfoID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertGlobalSubInfo] No data in GlobalGroupSortSubInfos");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertGlobalSubInfo]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Goals
        private void GetAllGoalsData()
        {
            try
            {
                _goalEx = DAO.GetAllRows<GoalsExDAO>("Goals");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllGoalsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Goals are keyed by GoalName, so duplicate goal names make Add throw.
        /// </summary>
        private Hashtable InsertGoals()
        {
            GoalsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _goalEx && 0 < _goalEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (GoalsExDAO exdao in _goalEx)
                    {
                        dao = new GoalsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.GoalID)
							{
                                htable.Add(exdao.GoalName, dao.GoalID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertGoals] No data in Goals");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertGoals]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region HybridSubTrans
        private void GetAllHybridSubTransData()
        {
            try
            {
                _hstEx = DAO.GetAllRows<HybridSubTransExDAO>("HybridSubTrans");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllHybridSubTransData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source SubTransactionID to new SubTransactionID for HybridSubTrans. Upgrade runs
        /// this before HybridTrans.
        /// </summary>
        private Hashtable InsertHybridSubTrans()
        {
            HybridSubTransDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _hstEx && 0 < _hstEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (HybridSubTransExDAO exdao in _hstEx)
                    {
                        dao = new HybridSubTransDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.SubTransactionID)
							{
                                htable.Add(exdao.SubTransactionID, dao.SubTransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertHybridSubTrans] No data in HybridSubTrans");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertHybridSubTrans]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion



        #region HybridTrans
        private void GetAllHybridTransData()
        {
            try
            {
                _htEx = DAO.GetAllRows<HybridTransExDAO>("HybridTrans");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllHybridTransData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts HybridTrans rows and keeps no map; a failed Insert is passed over without a log
        /// entry.
        /// </summary>
        private void InsertHybridTrans()
        {
            HybridTransDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _htEx && 0 < _htEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (HybridTransExDAO exdao in _htEx)
                    {
                        dao = new HybridTransDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertHybridTrans] No data in HybridTrans");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertHybridTrans]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }
        }
        #endregion

        #region IncomeSources
        private void GetAllIncomeSourcesData()
        {
            try
            {
                _isourcesEx = DAO.GetAllRows<IncomeSourcesExDAO>("IncomeSources");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllIncomeSourcesData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Income sources are keyed by IncomeSourceName, so duplicate names throw on Add.
        /// </summary>
        private Hashtable InsertIncomeSources()
        {
            IncomeSourcesDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _isourcesEx && 0 < _isourcesEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (IncomeSourcesExDAO exdao in _isourcesEx)
                    {
                        dao = new IncomeSourcesDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.IncomeSourceID)
							{
                                htable.Add(exdao.IncomeSourceName, dao.IncomeSourceID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertIncomeSources] No data in IncomeSources");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertIncomeSources]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region IncomeSourcesSchedule
        private void GetAllIncomeSourcesScheduleData()
        {
            try
            {
                _isrcscEx = DAO.GetAllRows<IncomeSourcesScheduleExDAO>("IncomeSourcesSchedule");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllIncomeSourcesScheduleData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps no map and does not check each row's Insert result.
        /// </summary>
        private void InsertIncomeSourcesSchedule()
        {
            IncomeSourcesScheduleDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _isrcscEx && 0 < _isrcscEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (IncomeSourcesScheduleExDAO exdao in _isrcscEx)
                    {
                        dao = new IncomeSourcesScheduleDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertIncomeSourcesSchedule] No data in IncomeSourcesSchedule");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertIncomeSourcesSchedule]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }
        }
        #endregion

        #region MacroTransactionRelation
        private void GetAllMTRelationData()
        {
            try
            {
                _mtrEx = DAO.GetAllRows<MacroTransactionRelationExDAO>("MacroTransactionRelation");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllMTRelationData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source MacroTransactionID to new MacroTransactionID.
        /// </summary>
        private Hashtable InsertMTRelation()
        {
            MacroTransactionRelationDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _mtrEx && 0 < _mtrEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();

                    foreach (MacroTransactionRelationExDAO exdao in _mtrEx)
                    {
                        dao = new MacroTransactionRelationDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.MacroTransactionID)
							{
                                htable.Add(exdao.MacroTransactionID, dao.MacroTransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertMTRelation] No data in MacroTransactionRelation");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertMTRelation]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region MappingPayees
        private void GetAllMappingPayeesData()
        {
            try
            {
                _mpyEx = DAO.GetAllRows<MappingPayeesExDAO>("MappingPayees");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllMappingPayeesData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Copies source MappingPayees rows into the target's payee table, then drops MappingPayees
        /// from the source and imports payee names kept in the registry. In each row, '&amp;amp;'
        /// in PayeeName and Signature becomes '&amp;', and the Signature gets '*' added on any side
        /// that lacks one. Returns a map from MappingID to new payee ID, or null when there are no
        /// rows.
        /// </summary>
        private Hashtable InsertPayee()
        {
            PayeeDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _mpyEx && 0 < _mpyEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (MappingPayeesExDAO exdao in _mpyEx)
                    {
                        dao = new PayeeDAO(exdao);
                        dao.PayeeName = ReplaceAmp(dao.PayeeName);
                        dao.Signature = ReplaceAmp(dao.Signature);
                        // Adds a leading '*' when one is missing: 'abc' becomes '*abc', and the
                        // next check makes it '*abc*', while '*abc*' is left as it is. An empty
                        // Signature makes the index throw, which ends the step with an error.
                        if ("*" != dao.Signature[0].ToString())
                        {
                            dao.Signature = "*" + dao.Signature;
                        }
                        if ("*" != dao.Signature[dao.Signature.Length - 1].ToString())
                        {
                            dao.Signature += "*";
                        }

                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ID)
                            {
                                htable.Add(exdao.MappingID, dao.ID);
                            }
                        }
                        else
                        {
                            // A failed insert is logged as Information, so it does not mark the
                            // run as failed.
                            Log(LogMode.Information, "[Upgrader:InsertPayee] No data in Payee");
                        }
                    }
                }

                // The target connection is closed before DbHelper is switched to the source, so
                // finally has only the source connection left to close.
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }

                // The drop sits outside the row check, so MappingPayees is removed from the source
                // even when it held no rows. It runs on the source file at this point, before
                // Apply.
                DbHelper.SetConnection(Instance.SourceConnection);
                cnn = DbHelper.GetConnection();
                DAO.DropTable("MappingPayees", cnn);
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertPayee]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            // Called after the try block, so registry payees are imported even when the copy or
            // the drop above failed.
            MigrateExistingPayees();

            return htable;
        }

        /// <summary>
        /// Imports every value name under the current user's payee history registry key as a new
        /// payee. The name with '&amp;amp;' decoded becomes PayeeName, and the raw name wrapped in
        /// '*' becomes Signature, so 'a&amp;amp;b' gives PayeeName 'a&amp;b' and Signature
        /// '*a&amp;amp;b*'. Insert results are not checked, and a missing key does nothing. An
        /// empty value name, which is the key's default value, makes name[0] throw, which stops the
        /// import and logs an error.
        /// </summary>
        private void MigrateExistingPayees()
        {
            PayeeDAO dao = null;
            OleDbConnection cnn = null;
            RegistryKey key = null;

            try
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\evsaTor\\JalroLin 2.0\\History\\Payee");
                if (null != key)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (string name in key.GetValueNames())
                    {
                        dao = new PayeeDAO();
                        dao.PayeeName = name;
                        dao.PayeeName = ReplaceAmp(dao.PayeeName);
                        dao.Signature = name;
                        if ("*" != name[0].ToString())
                        {
                            dao.Signature = "*" + name;
                        }
                        if ("*" != name[name.Length - 1].ToString())
                        {
                            dao.Signature += "*";
                        }
                        dao.Insert(cnn);
                    }

                    // The key is closed and set to null here so finally does not close it again;
                    // finally covers the paths where an exception skipped this.
                    key.Close();
                    key = null;
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:MigrateExistingPayees]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
                if (null != key)
                {
                    key.Close();
                    key = null;
                }
            }
        }

        /// <summary>
        /// Decodes only the '&amp;amp;' entity; others such as '&amp;lt;' stay encoded. A null
        /// argument throws.
        /// </summary>
        private string ReplaceAmp(string strText)
        {
            return strText.Replace("&amp;", "&");
        }
        #endregion

        #region MemorizedTransSchedule
        private void GetAllMemorizedTransScheduleData()
        {
            try
            {
                _mtscEx = DAO.GetAllRows<MemorizedTransScheduleExDAO>("MemorizedTransSchedule");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllMemorizedTransScheduleData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts MemorizedTransSchedule rows with no map; failed inserts are passed over.
        /// </summary>
        private void InsertMemorizedTransSchedule()
        {
            MemorizedTransScheduleDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _mtscEx && 0 < _mtscEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (MemorizedTransScheduleExDAO exdao in _mtscEx)
                    {
                        dao = new MemorizedTransScheduleDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertMemorizedTransSchedule] No data in MemorizedTransSchedule");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertMemorizedTransSchedule]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }
        }
        #endregion

        #region NormalSubTrans
        private void GetAllNormalSubTransData()
        {
            try
            {
                _nstransEx = DAO.GetAllRows<NormalSubTransExDAO>("NormalSubTrans");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllNormalSubTransData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source SubTransactionID to new SubTransactionID for NormalSubTrans. Upgrade runs
        /// this after NormalTrans.
        /// </summary>
        private Hashtable InsertNormalSubTrans()
        {
            NormalSubTransDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _nstransEx && 0 < _nstransEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (NormalSubTransExDAO exdao in _nstransEx)
                    {
                        dao = new NormalSubTransDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.SubTransactionID)
							{
                                htable.Add(exdao.SubTransactionID, dao.SubTransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertNormalSubTrans] No data in NormalSubTrans");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertNormalSubTrans]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region NormalTrans
        private void GetAllNormalTransData()
        {
            try
            {
                _normTransEx = DAO.GetAllRows<NormalTransExDAO>("NormalTrans");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllNormalTransData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts NormalTrans rows with no map and does not check each Insert result.
        /// </summary>
        private void InsertNormalTran()
        {
            NormalTransDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _normTransEx && 0 < _normTransEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (NormalTransExDAO exdao in _normTransEx)
                    {
                        dao = new NormalTransDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertNormalTran] No data in NormalTrans");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertNormalTran]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }
        }
        #endregion

        #region ReconcileHistory
        private void GetAllReconcileHistoryData()
        {
            try
            {
                _rhEx = DAO.GetAllRows<ReconcileHistoryExDAO>("ReconcileHistory");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReconcileHistoryData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source ReconcileID to new ReconcileID.
        /// </summary>
        private Hashtable InsertReconcileHistory()
        {
            ReconcileHistoryDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rhEx && 0 < _rhEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ReconcileHistoryExDAO exdao in _rhEx)
                    {
                        dao = new ReconcileHistoryDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReconcileID)
							{
                                htable.Add(exdao.ReconcileID, dao.ReconcileID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReconcileHistory] No data in ReconcileHistory");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReconcileHistory]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Reminders
        private void GetAllRemindersData()
        {
            try
            {
                _rmdEx = DAO.GetAllRows<RemindersExDAO>("Reminders");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllRemindersData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Reminders are keyed by ReminderName, so duplicate names throw on Add.
        /// </summary>
        private Hashtable InsertReminders()
        {
            RemindersDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rmdEx && 0 < _rmdEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (RemindersExDAO exdao in _rmdEx)
                    {
                        dao = new RemindersDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReminderID)
							{
                                htable.Add(exdao.ReminderName, dao.ReminderID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReminders] No data in Reminders");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReminders]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region RemindersSchedule
        private void GetAllRemidersScheduleData()
        {
            try
            {
                _rsEx = DAO.GetAllRows<RemindersScheduleExDAO>("RemindersSchedule");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllRemidersScheduleData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts RemindersSchedule rows with no map and does not check Insert results.
        /// </summary>
        private void InsertRemindersSchedule()
        {
            RemindersScheduleDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rsEx && 0 < _rsEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (RemindersScheduleExDAO exdao in _rsEx)
                    {
                        dao = new RemindersScheduleDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertRemindersSchedule] No data in RemindersSchedule");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertRemindersSchedule]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }
        }
        #endregion

        #region ReportAccounts
        private void GetAllReportAccountsData()
        {
            try
            {
                _rpaEx = DAO.GetAllRows<ReportAccountsExDAO>("ReportAccounts");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportAccountsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source ReportAccountID to new ReportAccountID. Unlike ReportFields, these rows are
        /// not filtered by report.
        /// </summary>
        private Hashtable InsertReportAccounts()
        {
            ReportAccountsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rpaEx && 0 < _rpaEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ReportAccountsExDAO exdao in _rpaEx)
                    {
                        dao = new ReportAccountsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReportAccountID)
							{
                                htable.Add(exdao.ReportAccountID, dao.ReportAccountID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportAccounts] No data in ReportAccounts");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportAccounts]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ReportAmounts
        private void GetAllReportAmountsData()
        {
            try
            {
                _rpamtEx = DAO.GetAllRows<ReportAmountsExDAO>("ReportAmounts");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportAmountsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source ReportAmountID to new ReportAmountID, without the report filter.
        /// </summary>
        private Hashtable InsertReportAmounts()
        {
            ReportAmountsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rpamtEx && 0 < _rpamtEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ReportAmountsExDAO exdao in _rpamtEx)
                    {
                        dao = new ReportAmountsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReportAmountID)
							{
                                htable.Add(exdao.ReportAmountID, dao.ReportAmountID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportAmounts] No data in ReportAmounts");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportAmounts]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ReportEnvelopes
        private void GetAllReportEnvelopesData()
        {
            try
            {
                _rpeEx = DAO.GetAllRows<ReportEnvelopesExDAO>("ReportEnvelopes");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportEnvelopesData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source ReportEnvelopeID to new ReportEnvelopeID, without the report filter.
        /// </summary>
        private Hashtable InsertReportEnvelopes()
        {
            ReportEnvelopesDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rpeEx && 0 < _rpeEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ReportEnvelopesExDAO exdao in _rpeEx)
                    {
                        dao = new ReportEnvelopesDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReportEnvelopeID)
							{
                                htable.Add(exdao.ReportEnvelopeID, dao.ReportEnvelopeID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportEnvelopes] No data in ReportEnvelopes");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportEnvelopes]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ReportFields
        private void GetAllReportFieldsData()
        {
            try
            {
                _rpfldEx = DAO.GetAllRows<ReportFieldsExDAO>("ReportFields");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportFieldsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Copies only the fields of reports that InsertReports created in this run: a row is kept
        /// when its ReportName maps to an ID above _lastRptID. Example: with existing target
        /// reports up to ID 12, a field of a source report inserted as 13 is copied. A field whose
        /// report maps to 5, or to nothing (null, converted to 0), is skipped, as is a row with a
        /// null ReportName.
        /// </summary>
        private Hashtable InsertReportFields()
        {
            ReportFieldsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;
            long lsrc = 0;
			bool bret = false;

			try
            {
                if (null != _rpfldEx && 0 < _rpfldEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();

                    foreach (ReportFieldsExDAO exdao in _rpfldEx)
                    {
						// bret is reset for every row so one row's decision never carries over to
						// the next.
						bret = false;
						if (null != exdao.ReportName)
						{
							// When InsertReports found no source reports, ReportsMaps is null and
							// this indexer throws, ending the step with a logged error.
							lsrc = Convert.ToInt64(Mappings.ReportsMaps[exdao.ReportName]);
							if (_lastRptID < lsrc)
							{
								bret = true;
							}
						}

						if (bret)
						{
							dao = new ReportFieldsDAO(exdao);
							if (dao.Insert(cnn))
							{
								if (0 < dao.ReportFieldID)
								{
									htable.Add(exdao.ReportFieldID, dao.ReportFieldID);
								}
							}
						}
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportFields] No data in ReportFields");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportFields]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ReportGroupSortInfos
        private void GetAllReportGroupSortInfosData()
        {
            try
            {
                _rpgsiEx = DAO.GetAllRows<ReportGroupSortInfosExDAO>("ReportGroupSortInfos");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportGroupSortInfosData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Applies the same report filter as InsertReportFields and maps source ReportGroupSortID
        /// to new ReportGroupSortID for the rows it keeps.
        /// </summary>
        private Hashtable InsertReportGroupSortInfos()
        {
            ReportGroupSortInfosDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;
            long lsrc = 0;
			bool bret = false;

			try
            {
                if (null != _rpgsiEx && 0 < _rpgsiEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ReportGroupSortInfosExDAO exdao in _rpgsiEx)
                    {
						bret = false;
						if (null != exdao.ReportName)
						{
							lsrc = Convert.ToInt64(Mappings.ReportsMaps[exdao.ReportName]);
							if (_lastRptID < lsrc)
							{
								bret = true;
							}
						}

						if (bret)
						{
							dao = new ReportGroupSortInfosDAO(exdao);
							if (dao.Insert(cnn))
							{
								if (0 < dao.ReportGroupSortID)
								{
									htable.Add(exdao.ReportGroupSortID, dao.ReportGroupSortID);
								}
							}
						}
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportGroupSortInfos] No data in ReportGroupSortInfos");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportGroupSortInfos]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Reports
        private void GetAllReportsData()
        {
            try
            {
                // Reads only user reports: false.ToString() is 'False', so the clause is ' WHERE
                // IsSystem = False'. InsertReports maps the target's own reports by name instead.
                _rptEx = DAO.GetAllRows<ReportsExDAO>("Reports", " WHERE IsSystem = " 
                                                                 + false.ToString());
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the report name map in two stages. First every report already in the target, read
        /// through the explicit TargetConnection, is mapped by name and sets _lastRptID. Then each
        /// source user report is inserted and added by name, so a source report whose name equals a
        /// target report makes Add throw. With no source reports, it returns null without reading
        /// the target and leaves _lastRptID unchanged.
        /// </summary>
        private Hashtable InsertReports()
        {
            ReportsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;
            List<ReportsDAO> deflist = null;

            try
            {
                if (null != _rptEx && 0 < _rptEx.Count)
                {
                    htable = new Hashtable();

                    /*
                     * 기본 리포트에 대한 매핑을 한다.
                     */
                    deflist = DAO.GetAllRows<ReportsDAO>("Reports", "", Instance.TargetConnection);
                    foreach (ReportsDAO rptdao in deflist)
                    {
                        if (0 < rptdao.ReportID)
                        {
                            htable.Add(rptdao.ReportName, rptdao.ReportID);
                            // Each row overwrites _lastRptID, so after the loop it holds the ID of
                            // the last row enumerated.
                            _lastRptID = rptdao.ReportID;
                        }
                    }

                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    // The new reports go into the same map, so ReportsMaps ends up with both
                    // existing and new reports. The detail steps tell them apart only by comparing
                    // IDs with _lastRptID.
                    foreach (ReportsExDAO exdao in _rptEx)
                    {
                        dao = new ReportsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReportID)
                                htable.Add(exdao.ReportName, dao.ReportID);
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReports] No data in Reports");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReports]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ReportTransactionConditions
        private void GetAllReportTransactionConditionsData()
        {
            try
            {
                _rtcEx = DAO.GetAllRows<ReportTransactionConditionsExDAO>("ReportTransactionConditions");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportTransactionConditionsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source ReportTransactionConditionID to new ReportTransactionConditionID, with no
        /// report filter.
        /// </summary>
        private Hashtable InsertReportTransactionConditions()
        {
            ReportTransactionConditionsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _rtcEx && 0 < _rtcEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ReportTransactionConditionsExDAO exdao in _rtcEx)
                    {
                        dao = new ReportTransactionConditionsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ReportTransactionConditionID)
							{
                                htable.Add(exdao.ReportTransactionConditionID, dao.ReportTransactionConditionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportTransactionConditions] No data in ReportTransactionConditions");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportTransactionConditions]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region ReportTransactions
        private void GetAllReportTransactionsData()
        {
            try
            {
                _rtransEx = DAO.GetAllRows<ReportTransactionsExDAO>("ReportTransactions");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllReportTransactionsData] " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts ReportTransactions rows using the same ReportName filter as InsertReportFields.
        /// It keeps no map and does not check Insert results.
        /// </summary>
        private void InsertReportTransactions()
        {
            ReportTransactionsDAO dao = null;
            OleDbConnection cnn = null;
            long lsrc = 0;
			bool bret = false;

			try
            {
                if (null != _rtransEx && 0 < _rtransEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (ReportTransactionsExDAO exdao in _rtransEx)
                    {
						bret = false;
						if (null != exdao.ReportName)
						{
							lsrc = Convert.ToInt64(Mappings.ReportsMaps[exdao.ReportName]);
							if (_lastRptID < lsrc)
							{
								bret = true;
							}
						}

						if (bret)
						{
							dao = new ReportTransactionsDAO(exdao);
							dao.Insert(cnn);
						}
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertReportTransactions] No data in ReportTransactions");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertReportTransactions]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }
        }
        #endregion

        #region Schedule
        private void GetAllScheduleData()
        {
            try
            {
                _shEx = DAO.GetAllRows<ScheduleExDAO>("Schedule");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllScheduleData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source ScheduleID to new ScheduleID.
        /// </summary>
        private Hashtable InsertSchedule()
        {
            ScheduleDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _shEx && 0 < _shEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (ScheduleExDAO exdao in _shEx)
                    {
                        dao = new ScheduleDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.ScheduleID)
							{
                                htable.Add(exdao.ScheduleID, dao.ScheduleID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertSchedule] No data in Schedule");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertSchedule]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Taxs
        private void GetAllTaxsData()
        {
            try
            {
                _taxsEx = DAO.GetAllRows<TaxsExDAO>("Taxs");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllTaxsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Maps source TaxID to new TaxID.
        /// </summary>
        private Hashtable InsertTaxs()
        {
            TaxsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _taxsEx && 0 < _taxsEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();

                    foreach (TaxsExDAO exdao in _taxsEx)
                    {
                        dao = new TaxsDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.TaxID)
							{
                                htable.Add(exdao.TaxID, dao.TaxID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertTaxs] No data in Taxs");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertTaxs]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Transactions
        private void GetAllTransactionsData()
        {
            try
            {
                _transEx = DAO.GetAllRows<TransactionsExDAO>("Transactions");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllTransactionsData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Copies transactions, decoding '&amp;amp;' in Payee before each insert, and maps source
        /// TransactionID to new TransactionID. A null Payee makes ReplaceAmp throw, which ends the
        /// step with a logged error.
        /// </summary>
        private Hashtable InsertTransactions()
        {
            TransactionsDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _transEx && 0 < _transEx.Count)
                {
                    htable = new Hashtable();

                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (TransactionsExDAO exdao in _transEx)
                    {
                        dao = new TransactionsDAO(exdao);
                        dao.Payee = ReplaceAmp(dao.Payee);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.TransactionID)
							{
                                htable.Add(exdao.TransactionID, dao.TransactionID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertTransactions] No data in Transactions");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertTransactions]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Triggers
        private void GetAllTriggersData()
        {
            try
            {
                _trigEx = DAO.GetAllRows<TriggersExDAO>("Triggers");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllTriggersData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Triggers are keyed by TriggerName, so duplicate names throw on Add.
        /// </summary>
        private Hashtable InsertTriggers()
        {
            TriggersDAO dao = null;
            Hashtable htable = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _trigEx && 0 < _trigEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    htable = new Hashtable();
                    foreach (TriggersExDAO exdao in _trigEx)
                    {
                        dao = new TriggersDAO(exdao);
                        if (dao.Insert(cnn))
                        {
                            if (0 < dao.TriggerID)
							{
                                htable.Add(exdao.TriggerName, dao.TriggerID);
							}
                        }
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertTriggers] No data in Triggers");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertTriggers]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return htable;
        }
        #endregion

        #region Version
        private void GetAllVersionData()
        {
            try
            {
                _versEx = DAO.GetAllRows<VersionExDAO>("Version");
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:GetAllVersionData]  " + ex.Message);
            }
        }

        /// <summary>
        /// Inserts Version rows without checking results and returns true in every case.
        /// </summary>
        private bool InsertVersion()
        {
            VersionDAO dao = null;
            OleDbConnection cnn = null;

            try
            {
                if (null != _versEx && 0 < _versEx.Count)
                {
                    DbHelper.SetConnection(Instance.TargetConnection);
                    cnn = DbHelper.GetConnection();
                    foreach (VersionExDAO exdao in _versEx)
                    {
                        dao = new VersionDAO(exdao);
                        dao.Insert(cnn);
                    }
                }
                else
                {
                    Log(LogMode.Information, "[Upgrader:InsertVersion] No data in Version");
                }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:InsertVersion]  " + ex.Message);
            }
            finally
            {
                if (null != cnn)
                {
                    cnn.Close();
                    cnn = null;
                }
            }

            return true;
        }
        #endregion

        #region "AutoNumber Reset"

        /// <summary>
        /// Sets the seed of an auto-increment column through the ADOX catalog of the target, so the
        /// next value the database generates starts from iResetNum. It looks for the table named
        /// tableName, skipping names that start with 'Msys' or '~'. Only the first auto-increment
        /// column of that table is examined, and its seed changes when it is an integer column
        /// named columnName. Returns true only when the seed was set.
        /// </summary>
        private bool ResetAutoNumber(string tableName, string columnName, int iResetNum)
        {
            bool iReturn = false;
            string cName = null;
            Catalog cat = null;
            Connection con = null;
            IEnumerator tenum = null;

            try
            {
                cat = new CatalogClass();
            if ( null != cat )
            {
                // let_ActiveConnection takes the connection string directly, so the catalog opens
                // its own connection to the target file.
                cat.let_ActiveConnection(Instance.TargetConnection);
                
                Table t;
                for ( tenum = cat.Tables.GetEnumerator(); tenum.MoveNext(); )     
                {        
                    t = (Table)tenum.Current;
                    cName = t.Name;
                    // The name comparison runs first, so Substring is evaluated only for the
                    // requested table. A tableName shorter than four characters would make
                    // Substring(0,4) throw, and the error would be logged.
                    if(cName == tableName && cName.Substring(0,4)!="Msys" && cName.Substring(0,1) !="~")
                    {
                    
                        foreach (Column colenum in t.Columns)     
                        {   
                            if(Convert.ToBoolean(colenum.Properties["Autoincrement"].Value) == true)
                            {
                                if(colenum.Type == ADOX.DataTypeEnum.adInteger && colenum.Name == columnName)
                                {
                                    // Writing Seed changes the next generated value for the
                                    // column; Upgrade passes 1 for EnvelopeID.
                                    colenum.Properties["Seed"].Value = iResetNum;
                                    iReturn=true;
                                }
                                // The break stops at the first auto-increment column whether or
                                // not it matched.
                                break;
                            }
                        }
                        // After a successful change the table loop ends; otherwise the scan
                        // continues through the remaining tables.
                        if(iReturn)
                            break;
                    }
                }

                if (null != con)
                {
                    con.Close();
                    con = null;
                }
                try
                {
                    // Releases the COM connection object and the catalog. If that fails, the
                    // reference is only cleared. The forced collection with
                    // WaitForPendingFinalizers runs either way, so leftover COM wrappers are
                    // finalized before the method returns.
                    Marshal.ReleaseComObject(cat.ActiveConnection);
                    cat.ActiveConnection = null;
                    Marshal.ReleaseComObject(cat);
                    cat = null;
                }
                catch
                {
                    cat = null;
                }
                finally
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
            }
            }
            catch (Exception ex)
            {
                Log(LogMode.Error, "[Upgrader:ResetAutoNumber]  " + ex.Message);
            }
            
            // A table or column that is not found gives false without a log entry, so it does not
            // set _failed.
            return iReturn;
        }
        #endregion
    }
}
