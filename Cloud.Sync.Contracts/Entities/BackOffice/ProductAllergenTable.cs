/*
 * Carries one link record whose identity is the pair PLU_Number and AllergenID, both marked [Key],
 * across the blank line.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ProductAllergenTable : ICloudEntity
    {
        [Key]
     
        public int PLU_Number { get; set; }
        [Key]
        public int AllergenID { get; set; }
    }
}
