/*
 * A suite type row with an integer key, a description and a GL export type string.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SuiteTypeTable : ICloudEntity
    {
        [Key]
        public int SuiteTypeID { get; set; }
        public string SuiteTypeDescription { get; set; }
        public string GLExportType { get; set; }
    }
}
