/*
 * Carries one location filter row keyed by the short Sort value; ID and Select1 to Select4 are
 * plain strings, null when unset.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class LocationFilterTable : ICloudEntity
    {
        [Key]
        public short Sort { get; set; }
        public string ID { get; set; }
        public string Select1 { get; set; }
        public string Select2 { get; set; }
        public string Select3 { get; set; }
        public string Select4 { get; set; }
    }
}
