/*
 * Maps a location and membership type to a price level; the row is keyed by its own int ID, so
 * this class does not stop two rows sharing the same pair.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MemberPriceLevelsTable : ICloudEntity
    {
        public short Location_Number { get; set; }

        public short Membership_Type { get; set; }

        public short PriceLevel { get; set; }

        [Key]
        public int ID { get; set; }
    }
}
