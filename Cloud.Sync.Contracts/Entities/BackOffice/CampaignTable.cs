/*
 * Holds one campaign row as plain auto-properties keyed by CampaignID through [Key], and
 * implements ICloudEntity. It groups From/To pairs for member, classification, location and age
 * values with start and end dates and times, and it keeps image data as byte arrays. No property
 * checks its own range.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class CampaignTable:ICloudEntity
{
    [Key]
    public int CampaignID { get; set; }
    public string CampaignName { get; set; }
    public bool CampaignEnabled { get; set; }
    public short CampaignType { get; set; }
    public int CampaignQty { get; set; }
    /// <summary>
    /// SellValue is a double while CampaignSpend is a decimal, so moving a value between them takes
    /// an explicit cast.
    /// </summary>
    public double SellValue { get; set; }
    public string Message { get; set; }
    public short ProductFamily { get; set; }
    public short EODReset { get; set; }
    public int FromMember { get; set; }
    public int ToMember { get; set; }
    public short FromClassification { get; set; }
    public short ToClassification { get; set; }
    public short DaysOfWeek { get; set; }
    /// <summary>
    /// StartTime and EndTime are plain strings, not time types, so this class does no parsing or
    /// comparison of them.
    /// </summary>
    public string StartTime { get; set; }
    public string EndTime { get; set; }
    /// <summary>
    /// Non-nullable DateTime, so an unset value holds DateTime.MinValue.
    /// </summary>
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool FinaliseToMedia { get; set; }
    public short MediaNumber { get; set; }
    public bool LimitedMembers { get; set; }
    public int AccountNumber { get; set; }
    public bool ExcludePromo { get; set; }
    public string ReceiptMessage { get; set; }
    public bool ApplyToInstructions { get; set; }
    public bool PromptOnly { get; set; }
    public bool VoucherOnly { get; set; }
    public int VoucherID { get; set; }
    public int BackgroundSelection { get; set; }
    public int FillSelection { get; set; }
    public int BufferTop { get; set; }
    public int BufferBottom { get; set; }
    public byte[] BackgroundImage { get; set; }
    public int FillColour { get; set; }
    public bool CFDActive { get; set; }
    public decimal CampaignSpend { get; set; }
    public short FromLocation { get; set; }
    public short ToLocation { get; set; }
    public string? LoyaltyRewardsMessage { get; set; }
    public int zOrder { get; set; }
    public bool FinancialOnly { get; set; }
    public int AgeFrom { get; set; }
    public int AgeTo { get; set; }
    public string? LoyaltyRewardsTriggeredMessage { get; set; }
    public bool AllowDiscountedItems { get; set; }
    public string ExcludeMemberClassifications { get; set; }
    public string? Locations { get; set; }
    public string? Classifications { get; set; }
    public short EODResetTerm { get; set; }
    public DateTime NextEODReset { get; set; }
    /// <summary>
    /// Nullable byte array, unlike BackgroundImage, so a row may carry no data here at all.
    /// </summary>
    public byte[]? imagezip { get; set; }
}
