/*
 * The header of one terminal reconciliation, keyed by TransactionNo. It holds the terminal,
 * clerks, the time range, receipt and reset numbers, the commit date and comments. It also holds
 * status flags, the cash drawer, merge data, a data-sent value and an external transaction ID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TerminalReconciliationHeaderTable : ICloudEntity
    {
        [Key]
        public int TransactionNo { get; set; }
        public int TerminalID { get; set; }
        public int? CashOffClerk { get; set; }
        /// <summary>
        /// ReconcileFrom is nullable while ReconcileTo is not, so only the start of the range can
        /// be absent.
        /// </summary>
        public DateTime? ReconcileFrom { get; set; }
        public DateTime ReconcileTo { get; set; }
        public int ReceiptNo { get; set; }
        public int ResetNo { get; set; }
        public DateTime? DateCommitted { get; set; }
        public string Comments { get; set; }
        public int Counter { get; set; }
        public short Exported { get; set; }
        public short Finalised { get; set; }
        public short ReconcileType { get; set; }
        public short CashDrawer { get; set; }
        public string MergeData { get; set; }
        public int EODResetNo { get; set; }
        public long DataSent { get; set; }
        public string ExternalTransId { get; set; }
        /// <summary>
        /// LockedByClerk is nullable, so null means no locking clerk number is stored.
        /// </summary>
        public int? LockedByClerk { get; set; }
    }
}
