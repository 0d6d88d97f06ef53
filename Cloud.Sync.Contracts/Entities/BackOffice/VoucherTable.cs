/*
 * Defines one voucher by name, design id, venue and ordering value, with its settings grouped
 * under Issue_ and Trigger_ prefixes. It is a plain ICloudEntity property bag keyed by VoucherID
 * with no logic. None of its value members is nullable, so every int, bool, decimal and DateTime
 * has a value even if never set: 0, false or DateTime.MinValue.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class VoucherTable : ICloudEntity
{
    [Key]
    public int VoucherID { get; set; }

    public string VoucherName { get; set; }

    /// <summary>
    /// Same name and int type as VoucherDesignTable's key; no attribute here declares the link.
    /// </summary>
    public int VoucherDesignID { get; set; }

    /// <summary>
    /// A short, the same type as VenueTable.VenueID.
    /// </summary>
    public short VoucherVenue { get; set; }

    public int VoucherZOrder { get; set; }

    public DateTime VoucherChangeDate { get; set; }

    public int Issue_Type { get; set; }

    /// <summary>
    /// Dates and times are separate DateTime members; a time-only value still carries a date part,
    /// and an unset one reads DateTime.MinValue.
    /// </summary>
    public DateTime Issue_StartDate { get; set; }

    public DateTime Issue_EndDate { get; set; }

    public int Issue_DayOfWeek { get; set; }

    public DateTime Issue_StartTime { get; set; }

    public DateTime Issue_EndTime { get; set; }

    /// <summary>
    /// Location and classification lists here and in Trigger_Locations and
    /// ExcludeMemberClassifications are plain strings; this type imposes no separator or format.
    /// </summary>
    public string Issue_Locations { get; set; }

    public bool Issue_MembersOnly { get; set; }

    public string Issue_Classifications { get; set; }

    public int Issue_ProductType { get; set; }

    public int Issue_Family { get; set; }

    public int Issue_Product { get; set; }

    public decimal Issue_MinValue { get; set; }

    public int Issue_MinQty { get; set; }

    public int Trigger_Type { get; set; }

    public int Trigger_TotalUses { get; set; }

    public DateTime Trigger_StartDate { get; set; }

    public DateTime Trigger_EndDate { get; set; }

    public int Trigger_DaysValid { get; set; }

    public int Trigger_DayOfWeek { get; set; }

    public DateTime Trigger_StartTime { get; set; }

    public DateTime Trigger_EndTime { get; set; }

    public string Trigger_Locations { get; set; }

    public int Trigger_UsesPerDay { get; set; }

    public decimal Trigger_MinValue { get; set; }

    public int Trigger_MinQty { get; set; }

    public bool Trigger_AndOr { get; set; }

    public bool Trigger_Exclusive { get; set; }

    public bool LockToMember { get; set; }

    public int Issue_MemberPoints { get; set; }

    public bool Issue_NotPromotion { get; set; }

    public bool Trigger_NotPromotion { get; set; }

    public int Issue_DrawOdds { get; set; }

    public int Issue_Limit { get; set; }

    public int Issue_LimitReset { get; set; }

    public int Trigger_DaysBuffer { get; set; }

    public int Issue_PerSale { get; set; }

    public bool Issue_NoMoreVouchers { get; set; }

    public bool Trigger_Reprint { get; set; }

    public string Issue_Message { get; set; }

    public bool Issue_Paperless { get; set; }

    public int Trigger_MaxPerSale { get; set; }

    public bool Trigger_ValidSameDayOnly { get; set; }

    /// <summary>
    /// A short while the other Trigger_ counts are ints, so it spans only -32768 to 32767.
    /// </summary>
    public short Trigger_ValidPeriod { get; set; }

    public string ExcludeMemberClassifications { get; set; }

    public bool Issue_DontConsume { get; set; }

    public bool Trigger_SupressReturnPrompt { get; set; }

    public string VoucherInfo { get; set; }

    public string Issue_MediaTypes { get; set; }

    public bool Trigger_MemberRequired { get; set; }

    public short Issue_PrinterNumber { get; set; }

    public bool Trigger_PINRequired { get; set; }

    public bool FinancialOnly { get; set; }

    public decimal Trigger_DiscountRemainingMin { get; set; }

    public bool Trigger_EnableDiscountTracking { get; set; }
}
