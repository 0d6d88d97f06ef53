/*
 * Holds display, bump, trigger, colour and exclusion settings for one category on one KvsId.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class KitchenCategories : ICloudEntity
    {
        /// <summary>
        /// KvsId and CategoryId are both marked [Key], so together they identify a row, and each
        /// pair appears at most once.
        /// </summary>
        [Key]
        public short KvsId { get; set; }
        [Key]
        public short CategoryId { get; set; }
        public bool Display { get; set; }
        public bool Bump { get; set; }
        public bool Triggers { get; set; }
        public int CategoryColour { get; set; }
        public bool Exclude { get; set; }

    }
}
