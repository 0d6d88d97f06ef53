/*
 * A suite record keyed by SuiteID. It holds a description, an optional default account, a default
 * location, a status, an optional capacity and a suite type ID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SuiteTable : ICloudEntity
    {
        [Key]
        public int SuiteID { get; set; }
        public string SuiteDescription { get; set; }
        public int? DefaultAccount { get; set; }
        public short DefaultLocation { get; set; }
        public short SuiteStatus { get; set; }
        public int? Capacity { get; set; }
        public int SuiteTypeID { get; set; }
    }
}
