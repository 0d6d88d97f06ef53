/*
 * Carries one record keyed by CounterID. PromotionID is a plain int, so many records can share one
 * PromotionID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PromotionsItemsTable : ICloudEntity
    {
        [Key]
        public int CounterID { get; set; }
        public int PromotionID { get; set; }
        public string Inventory_Code { get; set; }
        public int PriceLevel { get; set; }
        public decimal PromotionPrice { get; set; }
        public short PromotionCategory { get; set; }
        public int BonusPoints { get; set; }
        public decimal Rebate { get; set; }
        public int PromotionFamily { get; set; }
        /// <summary>
        /// RebateType is a byte, which limits it to 0 through 255.
        /// </summary>
        public byte RebateType { get; set; }
    }
}
