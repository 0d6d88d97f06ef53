/*
 * Describes one open table or tab record with its totals, status, clerk, member and ordering
 * details. It shares its long TTID key and many column names with TouchTables. Its ReservationID
 * has the same int type as ReservationTable's key.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class PosTables: ICloudEntity
    {
        [Key]
        public long TTID { get; set; }
        public int LocationNumber { get; set; }
        public string DocketNumber { get; set; }
        public int TableNumber { get; set; }
        public string BookingName { get; set; }
        public int ClerkNumber { get; set; }
        /// <summary>
        /// DateCreated is nullable, while OrderPrintTime, OrderTimeDelayed and CompletedDate are
        /// not and read DateTime.MinValue when unset.
        /// </summary>
        public DateTime? DateCreated { get; set; }
        public string TableData { get; set; }
        public decimal Subtotal { get; set; }
        /// <summary>
        /// Status is short here but int in TouchTables, so assigning a TouchTables status to this
        /// property needs an explicit narrowing cast.
        /// </summary>
        public short Status { get; set; }
        public int LockedBy { get; set; }
        public short SaleType { get; set; }
        public int ExtSysID { get; set; }
        public decimal CreditLimit { get; set; }
        public bool isBistro { get; set; }
        public string Called { get; set; }
        public string MergeData { get; set; }
        public bool AutoClose { get; set; }
        public int ReservationID { get; set; }
        /// <summary>
        /// SaleTotal is nullable, while Subtotal above is a plain decimal that reads 0 when unset.
        /// </summary>
        public decimal? SaleTotal { get; set; }
        public bool TrainingTable { get; set; }
        public short CreditType { get; set; }
        public string TableContactNo { get; set; }
        public short TableType { get; set; }
        public int TabLink { get; set; }
        public bool KitchenPrinted { get; set; }
        public int? TABColour { get; set; }
        public string ClerkName { get; set; }
        public DateTime OrderPrintTime { get; set; }
        public DateTime OrderTimeDelayed { get; set; }
        public string DeliveryInstructions { get; set; }
        public string MemberName { get; set; }
        public string RemoteWebOrderId { get; set; }
        public string ExternalSystemId { get; set; }
        public int ExternalSystemStatus { get; set; }
        public DateTime CompletedDate { get; set; }
        public Guid? TransactionGUID { get; set; }
        /// <summary>
        /// AutoFinalise, AutoGroup and AutoGroupDelay are nullable, so each can be null as a state
        /// separate from false or 0.
        /// </summary>
        public bool? AutoFinalise { get; set; }
        public bool? AutoGroup { get; set; }
        public int? AutoGroupDelay { get; set; }
        public string AutoGroupId { get; set; }
        public string CreditCardInfo { get; set; }
    }

}
