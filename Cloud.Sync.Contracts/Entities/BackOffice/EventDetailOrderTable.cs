/*
 * Holds an order header keyed by OrderId, the same name the order item and order media rows use
 * for their link. Suite, date, clerk and purchase request ids are nullable, while Source and
 * IsPortalOrder always hold a value.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventDetailOrderTable : ICloudEntity
    {
        [Key]
        public int OrderId { get; set; }
        public int? EventDetailSuiteId { get; set; }
        public string ExternalOrderId { get; set; }
        public DateTime? OrderDate { get; set; }
        public int? ClerkId { get; set; }
        public int? PurchaseRequestId { get; set; }
        public string Description { get; set; }
        public int Source { get; set; }
        public bool IsPortalOrder { get; set; }
        public string PatronNotes { get; set; }
    }
}
