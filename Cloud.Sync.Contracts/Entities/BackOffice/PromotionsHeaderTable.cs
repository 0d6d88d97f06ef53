/*
 * Carries one record keyed by PromotionID as plain get/set properties with no logic. The date
 * bounds are nullable, while LastChangeDate is not.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PromotionsHeaderTable : ICloudEntity
    {
        [Key]
        public int PromotionID { get; set; }
        public string PromotionName { get; set; }
        public short PromotionType { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// DaysOfWeek is an int here, and StartTime and EndTime are strings, so parsing and range
        /// checks happen outside this class.
        /// </summary>
        public int DaysOfWeek { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public DateTime? StartBuyPeriod { get; set; }
        public DateTime? EndBuyPeriod { get; set; }
        public string Notes { get; set; }
        public short PromotionGroup { get; set; }
        /// <summary>
        /// LocationNumber is a single short, while Locations is a free string.
        /// </summary>
        public short LocationNumber { get; set; }
        public bool Enabled { get; set; }
        public string Locations { get; set; }
        public DateTime LastChangeDate { get; set; }
        public bool FinaliseToMedia { get; set; }
        public short MediaNumber { get; set; }
    }
}
