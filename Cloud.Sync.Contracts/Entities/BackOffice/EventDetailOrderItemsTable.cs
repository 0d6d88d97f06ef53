/*
 * Describes one item of an order, keyed by OrderItemId, and carries OrderId, the key name of
 * EventDetailOrderTable. ProductId, PriceLevel, Price, AmountType and MenuItemId are nullable, so
 * an item may lack them. Qty is a float.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventDetailOrderItemsTable : ICloudEntity
    {
        [Key]
        public int OrderItemId { get; set; }
        public int OrderId { get; set; }
        public int? ProductId { get; set; }
        public float Qty { get; set; }
        public int? PriceLevel { get; set; }
        public decimal? Price { get; set; }
        public string DietaryRequirements { get; set; }
        public int? AmountType { get; set; }
        public int? MenuItemId { get; set; }
        public bool IsInclusion { get; set; }
    }
}
