/*
 * Holds one category row as plain auto-properties keyed by the short Category_Number through
 * [Key], and implements ICloudEntity. Four boolean Tax flags sit beside colour integers, nullable
 * MC_ integer fields and a row Guid.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class CategoryTable :ICloudEntity
{
    [Key]
    public short Category_Number { get; set; }
    public string Category_Description { get; set; }
    public string DefaultModifier { get; set; }
    public string Link1 { get; set; }
    public string Link2 { get; set; }
    public short Fractional { get; set; }
    public short Auto_Add { get; set; }
    public short Instruction { get; set; }
    public short Non_Sale { get; set; }
    /// <summary>
    /// Nullable, unlike the other short fields, so a category may have no PrintGroup value.
    /// </summary>
    public short? PrintGroup { get; set; }
    public bool Tax1 { get; set; }
    public bool Tax2 { get; set; }
    public bool Tax3 { get; set; }
    public bool Tax4 { get; set; }
    public DateTime CategoryChangeDate { get; set; }
    /// <summary>
    /// float, so a rate such as 0.1 is held only approximately.
    /// </summary>
    public float LoyaltyPointsPerDollar { get; set; }
    public short PurchaseTAXCode { get; set; }
    public short DeptGrp { get; set; }
    public Guid rowGUID { get; set; }
    public short Restricted { get; set; }
    public short TouchLink { get; set; }
    public int MinTouchLink { get; set; }
    public int MaxTouchLink { get; set; }
    public string? RestrictedMessage { get; set; }
    public string? EFTCode { get; set; }
    public int BackColour { get; set; }
    public int FontColour { get; set; }
    public float Commission { get; set; }
    public string ERPProductCode { get; set; }
    public int? MC_SubCommodity { get; set; }
    public int? MC_Commodity { get; set; }
    public int? MC_Category { get; set; }
    public int? MC_Department { get; set; }
}
