/*
 * Records one payment against an order, keyed by Id, with a short MediaId and a decimal Amount.
 * PaymentDate is non-nullable and reads as DateTime.MinValue if unset.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventDetailOrderMediaTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int OrderId { get; set; }
        public short MediaId { get; set; }
        public decimal Amount { get; set; }
        public DateTime PaymentDate { get; set; }
        public string ExternalId { get; set; }
    }
}
