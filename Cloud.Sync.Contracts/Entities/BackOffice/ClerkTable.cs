/*
 * Holds one clerk row as plain auto-properties keyed by Clerk_Number through [Key], and implements
 * ICloudEntity. Clerk_Name is declared first but is not part of the key. Amounts and limits use
 * decimal, points use double, and optional contact and login data are nullable.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ClerkTable :ICloudEntity
{
    public string Clerk_Name { get; set; }
    [Key] 
    public int Clerk_Number { get; set; }
    public decimal Current_Sales { get; set; }
    public decimal Total_Sales { get; set; }
    public string? Home_Phone { get; set; }
    public string? Clerk_Notes { get; set; }
    public double Clerk_Points { get; set; }
    public double Clerk_Points_YTD { get; set; }
    public int Clerk_Group { get; set; }
    public decimal Clerk_Commission { get; set; }
    public byte[]? Clerk_Password { get; set; }
    public double TimeClockID { get; set; }
    public DateTime ClerkChangeDate { get; set; }
    /// <summary>
    /// Inactive is a short rather than a bool, so it can hold values other than zero and one.
    /// </summary>
    public short Inactive { get; set; }
    public short SecurityGroupID { get; set; }
    public Guid rowguid { get; set; }
    public bool BistroClerk { get; set; }
    public bool TableClerk { get; set; }
    public bool FineDiningClerk { get; set; }
    public decimal ClerkPayRate { get; set; }
    public string? CardNumber { get; set; }
    public bool TerminalClerk { get; set; }
    public string? EmailAddress { get; set; }
    public int LanguageLCID { get; set; }
    public decimal POAuthorisationLimit { get; set; }
    /// <summary>
    /// Nullable DateTime, so a clerk can have no PrintBack value.
    /// </summary>
    public DateTime? PrintBack { get; set; }
    public int RoleID { get; set; }
    public string? ClerkRoles { get; set; }
    public decimal PRAuthorisationLimit { get; set; }
    public string? DomainUser { get; set; }
    public Guid? Salt { get; set; }
    public decimal AccAuthorisationLimit { get; set; }
    public byte[]? Bookmarks { get; set; }
}
