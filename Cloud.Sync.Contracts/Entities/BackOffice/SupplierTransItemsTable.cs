/*
 * One line of a supplier transaction. It holds inventory and supplier codes, quantities, item,
 * total and current costs, tax amounts, freight and discount parts, case and unit counts, and
 * weight. Most cost and quantity columns are nullable, so a line may leave them empty.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SupplierTransItemsTable : ICloudEntity
    {
        /// <summary>
        /// Transaction_ID is not the key. Rows are keyed by CounterID, so several lines can share
        /// one transaction ID.
        /// </summary>
        public string Transaction_ID { get; set; }
        public string Inventory_Code { get; set; }
        public string Description { get; set; }
        public double? Posting_Qty { get; set; }
        public decimal? Item_Cost { get; set; }
        public decimal? Total_Cost { get; set; }
        public decimal? Current_Cost { get; set; }
        public double? Tax_Percent { get; set; }
        public decimal? Total_Tax { get; set; }
        public float? Licence_Tax_Percent { get; set; }
        public short? Line_Counter { get; set; }
        public decimal? Freight_Component { get; set; }
        [Key]
        public int CounterID { get; set; }
        public string Supplier_Code { get; set; }
        public decimal? Total_Cost_Ex_Tax { get; set; }
        public float? SupplierExciseTax { get; set; }
        public short MinOrderQty { get; set; }
        public short CaseQty { get; set; }
        public int Cases { get; set; }
        public double Units { get; set; }
        public int? OrderItemCounter { get; set; }
        public bool BonusStock { get; set; }
        public short CostingMethod { get; set; }
        /// <summary>
        /// This property has the same name and type as the INVOICE_ID key of SupplierTransTable.
        /// ItemInvoiceID is a separate long.
        /// </summary>
        public long INVOICE_ID { get; set; }
        public float Weight { get; set; }
        public int? ItemOrderID { get; set; }
        public decimal? DiscountComponent { get; set; }
        public double PostedQty { get; set; }
        public long ItemInvoiceID { get; set; }
        public bool MoneyOnly { get; set; }
    }
}
