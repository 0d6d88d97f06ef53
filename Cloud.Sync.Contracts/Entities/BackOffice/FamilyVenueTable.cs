/*
 * Links a VenueID to a FamilyVenueID; both properties carry [Key], so the pair together identifies
 * a row.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class FamilyVenueTable : ICloudEntity
    {
        [Key]
        public short VenueID { get; set; }

        [Key]
        public int FamilyVenueID { get; set; }
    }
}
