/*
 * Carries one time period for one location; LocationId and TimePeriodId both carry [Key], and the
 * class does not check that StartTime comes before EndTime.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class LocationTimePeriodsTable : ICloudEntity
    {
        [Key]
        public short LocationId { get; set; }

        [Key]
        public short TimePeriodId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
