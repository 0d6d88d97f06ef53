/*
 * Holds a catalogue's name keyed by an int Id, with no other data.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventCatalogueTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public string  Name { get; set; }
    }
}
