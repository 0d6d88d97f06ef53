/*
 * Carries one record keyed by ID as plain get/set properties with no logic. ChangeDate and
 * DateLastRun are non-nullable and read DateTime.MinValue until set.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PriceLevelChanges : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public int Location { get; set; }
        public string Description { get; set; }
        public DateTime ChangeDate { get; set; }
        public int Clerk { get; set; }
        public int PriceLevel { get; set; }
        /// <summary>
        /// DayOfTheWeek is an int with no range check here.
        /// </summary>
        public int DayOfTheWeek { get; set; }
        public DateTime DateLastRun { get; set; }
        public int Type { get; set; }
        public int BaseMemberPriceLevel { get; set; }
    }
}
