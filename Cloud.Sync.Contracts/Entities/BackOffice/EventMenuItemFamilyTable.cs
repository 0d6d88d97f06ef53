/*
 * Attaches a product family to a menu item under a display name, keyed by Id. ShowProducts
 * defaults to false.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventMenuItemFamilyTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int EventMenuItemId { get; set; }
        public int FamilyId { get; set; }
        public string DisplayName { get; set; }
        public bool ShowProducts { get; set; }
    }
}
