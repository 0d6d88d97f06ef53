/*
 * Carries one record keyed by the short PriceLevel as plain get/set properties with no logic. Only
 * PriceLevelNamesChangeDate is nullable.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PriceLevelNamesTable : ICloudEntity
    {
        [Key]
        public short PriceLevel { get; set; }
        public string PriceLevelDescription { get; set; }
        /// <summary>
        /// TAX1 to TAX4 are four independent booleans; nothing in this class ties them together.
        /// </summary>
        public bool TAX1 { get; set; }
        public bool TAX2 { get; set; }
        public bool TAX3 { get; set; }
        public bool TAX4 { get; set; }
        public DateTime? PriceLevelNamesChangeDate { get; set; }
        public short BasePrice { get; set; }
        public string DisplayName { get; set; }
        public short Expression { get; set; }
        /// <summary>
        /// ExpValue is a float with about seven significant digits, so a value such as 1.1 is
        /// stored inexactly.
        /// </summary>
        public float ExpValue { get; set; }
        public bool AddTax { get; set; }
        public bool AddTaxEnd { get; set; }
        public short PriceType { get; set; }
        public short RoundType { get; set; }
        public int ExcludeFamily { get; set; }
        public string RoundingDetails { get; set; }
    }
}
