/*
 * Describes one sale line as a flat ICloudEntity with no logic. Its fields repeat those of
 * EJCanceledItemsTable apart from ParentLine_Counter. Transaction_Number has the same name and
 * Int64 type as the key of EJTable.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJItemsTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        /// <summary>
        /// This is a second [Key] property, so ID and Transaction_Number together mark a row's
        /// identity. A lookup by ID alone does not cover the full key as marked.
        /// </summary>
        [Key]
        public Int64 Transaction_Number { get; set; }

        public String InventoryCode { get; set; }

        /// <summary>
        /// Qty is a Single while Sales, SalesEx and Cost are Decimal. Quantity is binary floating
        /// point, but money is exact decimal.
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
        /// Both locations are nullable and default to null, so a line may have no sale or inventory
        /// location.
        /// </summary>
        public Int16? SaleLocation { get; set; }

        public Int16? InventoryLocation { get; set; }

        public Decimal NormalPrice { get; set; }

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

        public Int32 CampaignID { get; set; }

        public Int32 LedgerID { get; set; }

        public Int32 MMID { get; set; }

        public Int32 SurchargeID { get; set; }

        public Decimal SurchargeValue { get; set; }

        /// <summary>
        /// Both fields are nullable, so null here marks "no default price level" rather than zero.
        /// </summary>
        public int? DefaultPriceLevel { get; set; }

        public decimal? DefaultPriceLevelValue { get; set; }

        /// <summary>
        /// This is an Int16 like Line_Counter. EJCanceledItemsTable has no matching property.
        /// </summary>
        public Int16 ParentLine_Counter { get; set; }

    }
}
