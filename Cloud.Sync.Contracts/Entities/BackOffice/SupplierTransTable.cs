/*
 * The header of a supplier transaction, keyed by the long INVOICE_ID. It holds the supplier,
 * transaction and posting dates, and totals for goods, freight, discount, tax and rounding. It
 * also holds costing and dispersal methods, posting, stock and payment status, an optional order
 * link and an invoice URL.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SupplierTransTable : ICloudEntity
    {
        /// <summary>
        /// Transaction_ID is a plain string column here and is not the key.
        /// </summary>
        public string Transaction_ID { get; set; }
        public string Supplier_ID { get; set; }
        public DateTime? Transaction_Date { get; set; }
        public DateTime? Posting_Date { get; set; }
        /// <summary>
        /// The monetary totals are nullable decimals, so null rather than 0 marks an amount that is
        /// not stored.
        /// </summary>
        public decimal? Transaction_Total { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Goods_Received_Total { get; set; }
        public decimal? Freight { get; set; }
        public short? Location { get; set; }
        public short? Active_Transaction { get; set; }
        public decimal? Tax_Total { get; set; }
        public short? Cost_Method { get; set; }
        public decimal? Rounding { get; set; }
        public decimal? FreightCostperItem { get; set; }
        public short? Invoice_CreditNote_Flag { get; set; }
        public short? Include_Freight { get; set; }
        public short? PendingFlag { get; set; }
        /// <summary>
        /// SupplierFreightGST, Posted and StockPosted are bools, while Paid and BOP_Processed are
        /// shorts. The status fields therefore do not share one type.
        /// </summary>
        public bool SupplierFreightGST { get; set; }
        public decimal? FreightAfterGST { get; set; }
        public decimal? Taxable { get; set; }
        public decimal? TaxFree { get; set; }
        public bool Posted { get; set; }
        public int? OrderID { get; set; }
        [Key]
        public long INVOICE_ID { get; set; }
        public bool StockPosted { get; set; }
        public int? Clerk_ID { get; set; }
        public short BOP_Processed { get; set; }
        public short FreightDispersalMethod { get; set; }
        public short DiscountDispersalMethod { get; set; }
        public short Paid { get; set; }
        public DateTime? DatePaid { get; set; }
        public string PaymentReference { get; set; }
        public int ImportedID { get; set; }
        public string InvoiceURL { get; set; }
    }
}
