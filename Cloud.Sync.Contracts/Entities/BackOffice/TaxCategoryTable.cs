/*
 * Links a tax to a category for a given sale type. The row has its own integer key and an active
 * flag.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TaxCategoryTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public short TaxId { get; set; }
        public short CategoryId { get; set; }
        public bool IsActive { get; set; }
        public int SaleTypeId { get; set; }
    }
}
