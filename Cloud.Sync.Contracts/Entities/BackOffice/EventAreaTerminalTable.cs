/*
 * Pairs one area with one terminal, keyed by its own int Id rather than by the pair.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventAreaTerminalTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int AreaId { get; set; }
        public int TerminalId { get; set; }
    }
}
