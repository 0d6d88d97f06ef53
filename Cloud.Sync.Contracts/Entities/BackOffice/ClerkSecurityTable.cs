/*
 * Pairs a SecurityID with a ClerkGroup, and both carry [Key], so the pair together marks each
 * row's identity.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ClerkSecurityTable: ICloudEntity
{
    [Key]
    public int SecurityID { get; set; }
    
    [Key]
    public int ClerkGroup { get; set; }
}
