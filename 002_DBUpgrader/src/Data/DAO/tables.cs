/*
 * Database table names as one enum, each member pinned to an explicit integer so casts between int
 * and Tables stay fixed.
 */
using System;

namespace JalroLin.Data.DAO
{
    public enum Tables
    {
        /// <summary>
        /// None is zero, the default value, and names no table.
        /// </summary>
        None = 0,
        Accounts = 1,
        AccountTransferTrans = 2,
        AccountTypes = 3,
        Allocators = 4,
        ArchiveTransactions = 5,
        Attachments = 6,
        Budgets = 7,
        CheckingSerialNumberTracker = 8,
        Envelopes = 9,
        EnvelopeTransferTrans = 10,
        GlobalGroupSearchSubInfos = 11,
        GlobalGroupSortInfos = 12,
        Goals = 13,
        HybridSubTrans = 14,
        HybridTrans = 15,
        IncomeSources = 16,
        IncomeSourcesSchedule = 17,
        MacroTransactionRelation = 18,
        MappingPayees = 19,
        MemorizedTransSchedule = 20,
        NormalSubTrans = 21,
        NormalTrans = 22,
        ReconcileHistory = 23,
        Reminders = 24,
        RemindersSchedule = 25,
        ReportAccounts = 26,
        ReportAmounts = 27,
        ReportEnvelopes = 28,
        ReportFields = 29,
        ReportGroupSortInfos = 30,
        Reports = 31,
        ReportTransactionConditions = 32,
        ReportTransactions = 33,
        Schedule = 34,
        Taxs = 35,
        Transactions = 36,
        Triggers = 37,
        /// <summary>
        /// Values run from one to thirty-nine without gaps; Version and Connections sit outside the
        /// alphabetical order kept above.
        /// </summary>
        Version = 38,
        Connections = 39
    }
}
