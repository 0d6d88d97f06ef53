/*
 * Pairs a session with a catalogue menu, keyed by its own Id rather than by the pair.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventSessionMenuTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int SessionId { get; set; }	
        public int CatalogueMenuId { get; set; }	
    }
}
