/*
 * One named time period within a group, keyed by PeriodID. Its start and end are stored as full
 * DateTime values.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TimePeriods : ICloudEntity
    {
        [Key]
        public int PeriodID { get; set; }
        public int PeriodGroupID { get; set; }
        public DateTime TimeStart { get; set; }
        public DateTime TimeEnd { get; set; }
        public string PeriodDescription { get; set; }
    }
}
