/*
 * Maps each KvsId key to a UniqueId string, an optional KitchenGuid and an optional last-changed
 * time.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class KitchenIds : ICloudEntity
    {
        [Key]
        public short KvsId { get; set; }
        public string UniqueId { get; set; }
        public DateTime? LastChanged { get; set; }
        public Guid? KitchenGuid { get; set; }

    }
}
