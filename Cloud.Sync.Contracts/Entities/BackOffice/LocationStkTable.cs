/*
 * Carries stock figures for one inventory code at one location; Location_Number and Inventory_Code
 * both carry [Key], so the pair identifies a row.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class LocationStkTable : ICloudEntity
    {
        [Key]
        public short Location_Number { get; set; }

        [Key]
        public string Inventory_Code { get; set; }

        /// <summary>
        /// Stock, Posting, Usage and the STH figures are doubles, while minimum, maximum, on-order
        /// and reorder quantities are floats, so arithmetic mixing them widens the float to double.
        /// </summary>
        public double Stock { get; set; }

        public double Posting { get; set; }

        public float Minimum_Stock { get; set; }

        public float Maximum_Stock { get; set; }

        public DateTime? Last_Sold { get; set; }

        public double Last_Stocktake { get; set; }

        public float OnOrder { get; set; }

        public double Usage { get; set; }

        public float ReorderQty { get; set; }

        public string SortBin { get; set; }

        public double STHStock { get; set; }

        public double STHUsage { get; set; }

        public short? Bar_Code_Qty { get; set; }

        /// <summary>
        /// Costs are decimal; LocationCost and Prev_Cost may be null, while OSCost always has a
        /// value, 0 when unset.
        /// </summary>
        public decimal? LocationCost { get; set; }

        public decimal? Prev_Cost { get; set; }

        public DateTime? LastUsageDate { get; set; }

        public decimal OSCost { get; set; }

        public bool Active { get; set; }

        public short DrawFrom { get; set; }

        public float CAP { get; set; }

        public int LabelID { get; set; }

        /// <summary>
        /// Nullable bool, so it has three states: null, false and true.
        /// </summary>
        public bool? DisableTrigger { get; set; }
    }
}
