/*
 * Links a tax to a price level for a given sale type. The row has its own integer key and an
 * active flag.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TaxPriceLevelTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public short TaxId { get; set; }
        public short PriceLevelId { get; set; }
        public bool IsActive { get; set; }
        public int SaleTypeId { get; set; }
    }
}
