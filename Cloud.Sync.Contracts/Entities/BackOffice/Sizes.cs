/*
 * A unit-of-measure row with singular and plural descriptions, a symbol, a float multiplier, a
 * base unit type and a parent size.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class Sizes : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public string PluralDescription { get; set; }
        public string Symbol { get; set; }
        public float Multiplier { get; set; }
        /// <summary>
        /// IsLocked is a string, not a bool, so no set of allowed values is enforced here.
        /// </summary>
        public string IsLocked { get; set; }
        public string BaseUnitType { get; set; }
        /// <summary>
        /// This is a non-nullable int, so a size with no parent still holds a number, 0 if it was
        /// never set.
        /// </summary>
        public int ParentSize { get; set; }
    }
}
