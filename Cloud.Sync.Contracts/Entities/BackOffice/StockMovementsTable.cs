/*
 * Records one stock posting for an inventory code: the quantity posted, stock on hand before and
 * after, the old and new cost, location, period and dates. The nullable columns are optional links
 * to a clerk, an invoice and other movements.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class StockMovementsTable : ICloudEntity
    {
        [Key]
        public int MovementsID { get; set; }
        public string MovementsInventory_Code { get; set; }
        public string Supplier_ID { get; set; }
        public string Reference_ID { get; set; }
        public short Posting_Type { get; set; }
        /// <summary>
        /// Quantities are stored as double while costs are decimal. Quantity arithmetic is
        /// therefore binary floating point, and costs keep exact base-ten fractions.
        /// </summary>
        public double Posting_Qty { get; set; }
        public double Prev_StockonHand { get; set; }
        public decimal Old_Cost { get; set; }
        public decimal New_Cost { get; set; }
        public double New_StockonHand { get; set; }
        public DateTime Posting_Date { get; set; }
        public short Location { get; set; }
        public short Period { get; set; }
        /// <summary>
        /// Null here means no remote ID is stored. Non-nullable ints such as Exported default to 0
        /// instead.
        /// </summary>
        public int? RemoteMoveID { get; set; }
        public int Exported { get; set; }
        public long ProcessFlags { get; set; }
        public DateTime SQLPostDate { get; set; }
        public int? Clerk_Number { get; set; }
        public long? Invoice_ID { get; set; }
        public long? LinkID { get; set; }
        public bool? TransferCost { get; set; }
        public short? TransferMethod { get; set; }
        public long? DrawFromLinkID { get; set; }
    }
}
