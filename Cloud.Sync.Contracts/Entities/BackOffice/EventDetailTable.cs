/*
 * Describes one dated session of an event, keyed by EventDetailID. It carries EventID, the key
 * name of EventTable.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventDetailTable : ICloudEntity
    {
        [Key]
        public int EventDetailID { get; set; }
        public int EventID { get; set; }
        public string EventDetailName { get; set; }
        public string EventDetailHostID { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        /// <summary>
        /// StartTime and EndTime are nullable TimeSpan values. DoorsOpen and DoorsClose are
        /// required and read as TimeSpan.Zero when unset.
        /// </summary>
        public TimeSpan? StartTime { get; set; }
        public TimeSpan? EndTime { get; set; }
        public short EventStatus { get; set; }
        public int? PurchaseRequestId { get; set; }
        /// <summary>
        /// InternalStatus and PortalStatus are plain ints, and the type gives their values no
        /// names.
        /// </summary>
        public int InternalStatus { get; set; }
        public int? CatalogueId { get; set; }
        public int? QuestionSetId { get; set; }
        public string DisplayName { get; set; }
        public int PortalStatus { get; set; }
        public TimeSpan DoorsOpen { get; set; }
        public TimeSpan DoorsClose { get; set; }
        /// <summary>
        /// Non-nullable, so an unset lock time reads as DateTime.MinValue.
        /// </summary>
        public DateTime LockOrdersAt { get; set; }
        public string ExternalId { get; set; }
        public int? ImageID { get; set; }
    }
}
