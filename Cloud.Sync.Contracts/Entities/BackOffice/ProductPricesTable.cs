/*
 * Carries one price record identified by the pair PriceLevel and ProductCode, both marked [Key],
 * so a product code has at most one record per level.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ProductPricesTable : ICloudEntity
    {
        [Key]
        public int PriceLevel { get; set; }
        [Key]
        public string ProductCode { get; set; }
        /// <summary>
        /// Price and ComboPrice are decimal, so amounts such as 0.10 keep exact cents.
        /// </summary>
        public decimal Price { get; set; }
        public short PromoRunning { get; set; }
        public short HappyHourRunning { get; set; }
        public DateTime PriceChangeDate { get; set; }
        public DateTime PromoChangeDate { get; set; }
        public decimal ComboPrice { get; set; }
        public int PointsPay { get; set; }
    }
}
