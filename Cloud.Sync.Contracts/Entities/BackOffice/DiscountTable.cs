/*
 * Holds one discount definition as a flat set of public properties with no logic of its own. It
 * implements ICloudEntity, and the DataAnnotations [Key] attribute marks DiscountID as the key.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class DiscountTable : ICloudEntity
    {
        [Key]
        public Int32 DiscountID { get; set; }

        public String DiscountName { get; set; }

        public Boolean DiscountEnabled { get; set; }

        public Int16 DiscountType { get; set; }

        /// <summary>
        /// DiscountAmount is a Double, unlike the decimal MaximumAllowableValue, so it is stored as
        /// binary floating point rather than exact decimal.
        /// </summary>
        public Double DiscountAmount { get; set; }

        public Int16 ProductFamily { get; set; }

        /// <summary>
        /// PriceLevels, Classifications and Locations are each a single string, so any list they
        /// hold is kept as text.
        /// </summary>
        public String PriceLevels { get; set; }

        public String Classifications { get; set; }

        public String Locations { get; set; }

        public Int16 DaysOfWeek { get; set; }

        /// <summary>
        /// Times of day are kept as strings, while StartDate and EndDate are DateTime values that
        /// read as DateTime.MinValue when never set.
        /// </summary>
        public String StartTime { get; set; }

        public String EndTime { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public Boolean ExcludePromo { get; set; }

        public Boolean FinaliseToMedia { get; set; }

        public Int16 MediaNumber { get; set; }

        public Int32 AccountNumber { get; set; }

        public Int16 AutoApply { get; set; }

        public Int32 zOrder { get; set; }

        public Boolean DiscountProductType { get; set; }

        public String DiscountInventoryCode { get; set; }

        public Int16 MaximumAllowableQty { get; set; }

        public Boolean QTYBased { get; set; }

        public Boolean SaleDiscount { get; set; }

        public Int32 AgeFrom { get; set; }

        public Int32 AgeTo { get; set; }

        public Boolean FinancialOnly { get; set; }

        /// <summary>
        /// This is nullable, so "no maximum value" can be told apart from zero. MaximumAllowableQty
        /// is a non-nullable Int16 and has no such distinction.
        /// </summary>
        public decimal? MaximumAllowableValue { get; set; }

        public string ExcludeMemberClassifications { get; set; }

        public bool QtyPerLine { get; set; }

        public string GLCode { get; set; }

        public string GLControlCode { get; set; }

        public bool GamingDiscountEnabled { get; set; }

        public string GameName { get; set; }

        public Int16 MinimumQty { get; set; }

        public bool ApplyToInstructions { get; set; }

        public bool WebEnabled { get; set; }

        public bool MembersOnly { get; set; }

    }
}
