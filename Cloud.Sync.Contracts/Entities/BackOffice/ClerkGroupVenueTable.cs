/*
 * Links a VenueID to a Clerk_Group_No, and both carry [Key], marking the pair as the row's
 * identity.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ClerkGroupVenueTable:ICloudEntity
{
    [Key]
    public short VenueID { get; set; }
    
    [Key]
    public int Clerk_Group_No { get; set; }
}
