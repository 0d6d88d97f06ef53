/*
 * Carries one row pairing an EventTypeId with a short LocationNumber; the row is identified by its
 * own [Key] Id rather than by that pair.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventTypeLocationTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }

        public int EventTypeId { get; set; }

        public short LocationNumber { get; set; }
    }
}
