/*
 * Describes one event keyed by EventID, the same name EventDetailTable carries, with host and
 * external ids, names and display text.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventTable : ICloudEntity
    {
        [Key]
        public int EventID { get; set; }
        public string HostEventID { get; set; }
        public string EventName { get; set; }
        public string EventType { get; set; }
        public System.DateTime FromDate { get; set; }
        public System.DateTime ToDate { get; set; }
        /// <summary>
        /// Start and end times are strings here, while FromDate, ToDate and LastChangedDate are
        /// non-nullable DateTime values that read as DateTime.MinValue when unset.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public short EventStatus { get; set; }
        public string EventNotes { get; set; }
        public System.DateTime LastChangedDate { get; set; }
        public short Source { get; set; }
        /// <summary>
        /// This is nullable, so an event can carry a string EventType with no EventTypeId.
        /// </summary>
        public int? EventTypeId { get; set; }
        public string DisplayName { get; set; }
        public string DisplayDescription { get; set; }
        public string ExternalId { get; set; }
        public int? ImageID { get; set; }
        public string VenueName { get; set; }
    }
}
