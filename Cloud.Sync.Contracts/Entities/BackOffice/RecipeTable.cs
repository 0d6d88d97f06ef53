/*
 * Carries one record keyed by ID, so RecipeInventory_Code and Recipe_Item can repeat across
 * records. Recipe_Qty is a double and DateRecipeChanged is nullable.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class RecipeTable : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public string RecipeInventory_Code { get; set; }
        public string Recipe_Item { get; set; }
        public double Recipe_Qty { get; set; }
        public DateTime? DateRecipeChanged { get; set; }
        public string Locations { get; set; }
        public string OrderTypes { get; set; }
        public short RecipeSizeID { get; set; }
    }
}
