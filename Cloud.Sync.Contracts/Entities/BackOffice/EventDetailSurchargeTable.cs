/*
 * Records whether a surcharge is applied for a suite booking and order type. EventDetailSuiteID,
 * SurchargeID and OrderType all carry [Key].
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventDetailSurchargeTable : ICloudEntity
    {
        [Key]
        public int EventDetailSuiteID { get; set; }
        [Key]
        public int SurchargeID { get; set; }
        [Key]
        public short OrderType { get; set; }
        public bool Applied { get; set; }
    }
}
