/*
 * Describes one cancelled sale line as a flat ICloudEntity. Its properties repeat the line fields
 * of EJItemsTable, but only ID is marked [Key] and there is no ParentLine_Counter, so a row is
 * identified by ID alone.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;


namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJCanceledItemsTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        public Int64 Transaction_Number { get; set; }

        public String InventoryCode { get; set; }

        /// <summary>
        /// Qty is a Single while Sales, SalesEx and Cost are Decimal. Quantity is therefore binary
        /// floating point, but money is exact decimal.
        /// </summary>
        public Single Qty { get; set; }

        public Decimal SalesEx { get; set; }

        public Decimal Sales { get; set; }

        public Decimal Cost { get; set; }

        public Int16 Line_Counter { get; set; }

        public Int16 Price_Level { get; set; }

        public Int32 Clerk_Number { get; set; }

        public String Barcode { get; set; }

        public Boolean Promotion { get; set; }

        public Boolean Offer { get; set; }

        public Boolean Wholesale { get; set; }

        /// <summary>
        /// Both locations are nullable, so a line may carry no sale or inventory location.
        /// Price_Level, by contrast, always holds a number.
        /// </summary>
        public Int16? SaleLocation { get; set; }

        public Int16? InventoryLocation { get; set; }

        public Decimal NormalPrice { get; set; }

        /// <summary>
        /// Taxes and ProcessFlags are Int64 numbers rather than money amounts, and the type gives
        /// them no meaning of its own.
        /// </summary>
        public Int64 Taxes { get; set; }

        public Decimal TaxFree { get; set; }

        public Int64 ProcessFlags { get; set; }

        public Decimal TaxValue { get; set; }

        public Int16 TAX1 { get; set; }

        public Int16 TAX2 { get; set; }

        public Int16 TAX3 { get; set; }

        public Int16 TAX4 { get; set; }

        public Int32 PromotionID { get; set; }

        public Single PromoPoints { get; set; }

        public Int16 ReasonID { get; set; }

        public Int32 DiscountID { get; set; }

        public Int32 LedgerID { get; set; }

        public Int32 CampaignID { get; set; }

        public Int32 MMID { get; set; }

        public Int32 SurchargeID { get; set; }

        public Decimal SurchargeValue { get; set; }

        /// <summary>
        /// Both default price level fields are nullable, so null marks "no default" rather than
        /// zero.
        /// </summary>
        public int? DefaultPriceLevel { get; set; }

        public decimal? DefaultPriceLevelValue { get; set; }

    }
}
