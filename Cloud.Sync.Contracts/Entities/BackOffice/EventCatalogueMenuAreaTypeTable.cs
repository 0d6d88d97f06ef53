/*
 * Pairs a catalogue menu with an area type, keyed by its own Id. The type itself does not stop
 * duplicate pairs.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventCatalogueMenuAreaTypeTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int EventCatalogueMenuId { get; set; }
        public int AreaTypeId { get; set; }
    }
}
