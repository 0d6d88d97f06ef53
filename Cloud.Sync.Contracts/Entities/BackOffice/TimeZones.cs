/*
 * A time zone definition with standard, display and daylight names, offset hours and minutes, and
 * a daylight bias. It also holds month, day, day-of-week and hour fields for both the standard and
 * the daylight settings.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TimeZones : ICloudEntity
    {
        [Key]
        public short TimeZoneID { get; set; }
        public string StandardName { get; set; }
        public string DisplayName { get; set; }
        public string DaylightName { get; set; }
        /// <summary>
        /// Every value after the names is nullable, so a row may leave any of them empty.
        /// </summary>
        public double? GMCOffsetHours { get; set; }
        public double? GMCOffsetMinutes { get; set; }
        public int? DaylightBias { get; set; }
        public short? StandardMonth { get; set; }
        public short? StandardDay { get; set; }
        public short? StandardDayOfWeek { get; set; }
        public short? StandardHour { get; set; }
        public short? DaylightMonth { get; set; }
        public short? DaylightDay { get; set; }
        public short? DaylightDayOfWeek { get; set; }
        public short? DaylightHour { get; set; }
    }
}
