/*
 * Holds one clerk group row keyed by Clerk_Group_No through [Key], and implements ICloudEntity. It
 * carries a change date, a row Guid and a FromMember to ToMember pair of long values.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ClerkGroupTable : ICloudEntity
{
    [Key]
    public int Clerk_Group_No { get; set; }
    public string Clerk_Group_Desc { get; set; }
    public DateTime ClerkGroupChangeDate { get; set; }
    public Guid rowguid { get; set; }
    public long FromMember { get; set; }
    public long ToMember { get; set; }
}
