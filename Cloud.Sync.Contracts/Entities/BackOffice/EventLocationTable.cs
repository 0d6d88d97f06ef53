/*
 * Keyed by EventDetailID alone, so under that key each event detail has one location number.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventLocationTable : ICloudEntity
    {
        [Key]
        public int EventDetailID { get; set; }
        public short LocationNumber { get; set; }
    }
}
