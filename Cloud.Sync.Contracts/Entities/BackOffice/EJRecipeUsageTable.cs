/*
 * Records one usage row keyed by ID and tied to an EJItemID and a Guid. Qty and NewStockOnHand are
 * Single while Cost is decimal, and InventoryLocation may be null.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJRecipeUsageTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        public Int64 EJItemID { get; set; }

        public Guid GUID { get; set; }

        public Single Qty { get; set; }

        public decimal Cost { get; set; }

        public Single NewStockOnHand { get; set; }

        public Int16? InventoryLocation { get; set; }

    }
}
