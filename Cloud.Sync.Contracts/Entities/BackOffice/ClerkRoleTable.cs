/*
 * Holds one role row keyed by RoleID through [Key], with a description and a decimal pay rate.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ClerkRoleTable : ICloudEntity
{
    [Key]
    public int RoleID { get; set; }
    public string RoleDescription { get; set; }
    public decimal PayRate { get; set; }
}
