/*
 * Carries one record keyed by CounterID. FromDate always holds a value (DateTime.MinValue if
 * unset), while ToDate is nullable and may be missing.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PeriodLocationSummaryHeaderTable : ICloudEntity
    {
        [Key]
        public int CounterID { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
