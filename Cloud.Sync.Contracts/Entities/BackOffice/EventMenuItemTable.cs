/*
 * Describes one menu item, keyed by Id and tied to EventMenuId, with a product code, display text
 * and a Priority. CategoryId is nullable, so an item may sit in no category.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventMenuItemTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int EventMenuId { get; set; }
        public string ProductCode { get; set; }
        public string Name { get; set; }
        public string Subcategory { get; set; }
        public string Description { get; set; }
        public int Priority { get; set; }
        public bool UseProductDescription { get; set; }
        public int? CategoryId { get; set; }
    }
}
