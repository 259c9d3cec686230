/*
 * Holds Hashtables, named after tables, that translate old keys into new IDs during the upgrade;
 * the DAO classes reach them through Upgrader.Instance.Mappings. In the DAO code above, the keys
 * are either names (envelope, reminder, income source, account) or old IDs (schedule), and the
 * values are new IDs read back as objects. TaxsDAO and RemindersScheduleDAO pass those values
 * through Convert.ToInt64, while BudgetsDAO unboxes one with a (long) cast. No property is
 * initialized here, so each Hashtable stays null until it is assigned.
 */
using System;
using System.Collections;


namespace JalroLin.Data.Mappings
{
    /// <summary>
    /// Hashtable stores keys and values as object, and looking up a missing key returns null
    /// instead of throwing. That is why an unmapped name reaches Convert.ToInt64 as null in the DAO
    /// lookups and becomes 0.
    /// </summary>
    public class TableMaps
    {

        public Hashtable            AccountTypesMaps { get; set; }
        /// <summary>
        /// Keyed by account name; TaxsDAO converts the looked-up value with Convert.ToInt64.
        /// </summary>
        public Hashtable            AccountsMaps { get; set; } 
        public Hashtable            TransactionsMaps { get; set; } 
        public Hashtable            NormalTransMaps { get; set; }
        /// <summary>
        /// Keyed by envelope name. BudgetsDAO reads the "Unassigned" entry with a (long) cast, so
        /// that value needs to be a boxed long.
        /// </summary>
        public Hashtable            EnvelopesMaps { get; set; }
        public Hashtable            BudgetMaps { get; set; }
        /// <summary>
        /// Keyed by income source name; TaxsDAO turns the looked-up value into the new
        /// IncomeSourceID.
        /// </summary>
        public Hashtable            IncomeSourcesMaps { get; set; }
        public Hashtable            MemorizedTransScheduleMaps { get; set; }
        /// <summary>
        /// Keyed by reminder name; RemindersScheduleDAO turns the looked-up value into the new
        /// ReminderID.
        /// </summary>
        public Hashtable            RemindersMaps { get; set; }  
        public Hashtable            ReportsMaps { get; set; } 
        public Hashtable            TaxMaps { get; set; } 
        public Hashtable            TriggersMaps { get; set; } 

        public Hashtable            AccountTransferTransMaps { get; set; } 
        public Hashtable            AllocatorsMaps { get; set; } 
        public Hashtable            ArchiveTransMaps { get; set; } 
        public Hashtable            AttachmentsMaps { get; set; } 
        public Hashtable            CheckingSerialNumberTrackerMaps { get; set; } 
        public Hashtable            EnvelopeTransMaps { get; set; } 
        public Hashtable            GroupSubInfos { get; set; } 
        public Hashtable            GoalsMaps { get; set; } 
        public Hashtable            HybridSubTransMaps { get; set; } 
        public Hashtable            HybridTransMaps { get; set; } 
        public Hashtable            IncomeSourcesScheduleMaps { get; set; } 
        public Hashtable            MTRelationMaps { get; set; } 
        public Hashtable            MappingPayeesMaps { get; set; } 
        public Hashtable            NormalSubTransMaps { get; set; } 
        public Hashtable            ReconcileHistoryMaps { get; set; } 
        public Hashtable            RemidersScheduleMaps { get; set; } 
        public Hashtable            ReportAccountsMaps { get; set; } 
        public Hashtable            ReportEnvelopesMaps { get; set; } 
        public Hashtable            ReportAmountsMaps { get; set; } 
        public Hashtable            ReportFieldsMaps { get; set; } 
        public Hashtable            ReportGroupSortInfosMaps { get; set; } 
        public Hashtable            ReportTransactionConditionsMaps { get; set; } 
        public Hashtable            ReportTransactionsMaps { get; set; } 
        /// <summary>
        /// Keyed by the old schedule ID. RemindersScheduleDAO looks it up with a boxed long, so
        /// keys stored as int would not match.
        /// </summary>
        public Hashtable            ScheduleMaps { get; set; } 
        public Hashtable            Version { get; set; } 
    }
}
