/*
 * Pairs an EventDetailSuiteID with a terminal, keyed by its own int Id.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventSessionAreaTerminalTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int EventDetailSuiteID { get; set; }	
        public int TerminalId { get; set; }
    }
}
