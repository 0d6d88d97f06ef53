/*
 * Places a menu in a catalogue, keyed by Id, with an int Priority. The type leaves open the order
 * in which Priority is read.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventCatalogueMenuTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int EventCatalogueId { get; set; }
        public int EventMenuId { get; set; }
        public int Priority { get; set; }
    }
}
