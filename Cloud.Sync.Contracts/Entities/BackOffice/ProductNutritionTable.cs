/*
 * Carries one record identified by the pair PLU_Number and NutritionID, both marked [Key]. Value
 * and ValuePer100 are free strings, not numbers.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ProductNutritionTable : ICloudEntity
    {
        [Key]
        public int PLU_Number { get; set; }
        [Key]
        public int NutritionID { get; set; }
        public string Value { get; set; }
        public string ValuePer100 { get; set; }
    }
}
