/*
 * Holds one ledger row for a voucher: its voucher id and barcode, issue time, location, terminal
 * and clerk, member number, validity window, and a set of Trigger_ limits and counters. It is a
 * plain ICloudEntity property bag keyed by LedgerID with no logic, so counters such as
 * Trigger_UsedCount and Trigger_UsedToday change only when a caller sets them.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class VoucherLedgerTable : ICloudEntity
{
    [Key]
    public int LedgerID { get; set; }

    /// <summary>
    /// Same name and int type as VoucherTable's key, but no attribute here declares a link between
    /// them.
    /// </summary>
    public int VoucherID { get; set; }

    public DateTime VoucherChangeDate { get; set; }

    public string VoucherBarcode { get; set; }

    public DateTime IssueDate { get; set; }

    public short IssueLocation { get; set; }

    public int IssueTerminal { get; set; }

    public int IssueClerk { get; set; }

    public int Member_Number { get; set; }

    public DateTime StartValidity { get; set; }

    public DateTime EndValidity { get; set; }

    public int DaysValid { get; set; }

    public int Trigger_Type { get; set; }

    public int Trigger_TotalUses { get; set; }

    public int Trigger_DaysOfWeek { get; set; }

    public DateTime Trigger_StartTime { get; set; }

    public DateTime Trigger_EndTime { get; set; }

    public string Trigger_Locations { get; set; }

    public int Trigger_UsesPerDay { get; set; }

    public int Trigger_UsedCount { get; set; }

    public DateTime Trigger_LastUsed { get; set; }

    public decimal Trigger_MinValue { get; set; }

    public int Trigger_MinQty { get; set; }

    public bool Trigger_AndOr { get; set; }

    public bool Trigger_Exclusive { get; set; }

    public int Trigger_UsedToday { get; set; }

    public decimal Trigger_StoredValue { get; set; }

    public bool Trigger_NotPromotion { get; set; }

    public bool ManagementIssued { get; set; }

    public string CardPassword { get; set; }

    public int Trigger_DaysBuffer { get; set; }

    public bool Trigger_OnePerMember { get; set; }

    public bool Trigger_Reprint { get; set; }

    public int Trigger_MaxPerSale { get; set; }

    public int ReasonId { get; set; }

    /// <summary>
    /// The only nullable value member, so a row can exist with no transaction id; every other
    /// number, bool and date here has a default when unset.
    /// </summary>
    public long? TransactionId { get; set; }

    public int TopUpCount { get; set; }

    public bool Trigger_SupressReturnPrompt { get; set; }

    public short CustomStatus { get; set; }

    public string Notes { get; set; }

    public bool Trigger_MemberRequired { get; set; }

    public bool Trigger_PINRequired { get; set; }

    /// <summary>
    /// decimal keeps exact base-10 amounts for this and Trigger_DiscountRemainingMin, both 0 until
    /// assigned.
    /// </summary>
    public decimal Trigger_DiscountRemaining { get; set; }

    public decimal Trigger_DiscountRemainingMin { get; set; }

    public bool Trigger_EnableDiscountTracking { get; set; }
}
