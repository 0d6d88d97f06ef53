/*
 * Carries one record keyed by the short ReasonID. Locations is a free string, and ReasonDateChange
 * reads DateTime.MinValue until set.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ReasonCodeTable : ICloudEntity
    {
        [Key]
        public short ReasonID { get; set; }
        public string GroupName { get; set; }
        public string ReasonDescription { get; set; }
        public DateTime ReasonDateChange { get; set; }
        public string Locations { get; set; }
    }
}
