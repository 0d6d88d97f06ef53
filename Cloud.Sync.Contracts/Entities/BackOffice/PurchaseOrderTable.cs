/*
 * Carries one record keyed by the int PurchaseOrder as plain get/set properties with no logic.
 * Most amounts are nullable decimals, so totals built from them need null handling:
 * Transaction_Total + Freight is null whenever either operand is null. Location is a string, and
 * the status fields mix nullable and non-nullable shorts and ints.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PurchaseOrderTable : ICloudEntity
    {
        [Key]
        public int PurchaseOrder { get; set; }
        public string Supplier_ID { get; set; }
        public DateTime? Transaction_Date { get; set; }
        public DateTime? Posting_Date { get; set; }
        public decimal? Transaction_Total { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Goods_Received_Total { get; set; }
        public decimal? Freight { get; set; }
        public string Location { get; set; }
        public short? Active_Transaction { get; set; }
        public decimal? Tax_Total { get; set; }
        public short? Cost_Method { get; set; }
        public decimal? Rounding { get; set; }
        public decimal? FreightCostperItem { get; set; }
        public short? Invoice_CreditNote_Flag { get; set; }
        public short? Include_Freight { get; set; }
        public string DeliveryAddress { get; set; }
        public int? Clerk_ID { get; set; }
        public short? Copies { get; set; }
        public DateTime? Invoiced { get; set; }
        public short? Status { get; set; }
        /// <summary>
        /// PrintStatus, BOP_Processed and Consolidated_Order are non-nullable and read 0 until set,
        /// unlike Status above.
        /// </summary>
        public short PrintStatus { get; set; }
        public short BOP_Processed { get; set; }
        public short Consolidated_Order { get; set; }
        public DateTime? RequiredDeliveryDate { get; set; }
        public int RequestID { get; set; }
        public int AutomaticOrderID { get; set; }
        public int AutomaticOrderStatus { get; set; }
        public decimal? Prev_Transaction_Total { get; set; }
        public string LockedByClerk { get; set; }
        public string BatchID { get; set; }
        /// <summary>
        /// TimeStamp is an ordinary nullable DateTime; no attribute here marks it as a concurrency
        /// token.
        /// </summary>
        public DateTime? TimeStamp { get; set; }
        public string Comments { get; set; }
        public int LanguageLCID { get; set; }
    }
}
