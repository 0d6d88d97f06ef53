/*
 * Carries one record keyed by ID that pairs a Name with raw Image bytes and has no logic.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class Nutrition : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public byte[] Image { get; set; }
    }
}
