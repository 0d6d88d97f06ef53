/*
 * Holds one combo row as plain auto-properties keyed by ComboID through [Key], and implements
 * ICloudEntity. It keeps list-like settings such as PriceLevels, Classifications and Locations as
 * single strings, plus date, time, day and age ranges.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ComboTable :ICloudEntity
{
    [Key]
    public long ComboID { get; set; }
    public string ComboName { get; set; }
    public bool ComboEnabled { get; set; }
    /// <summary>
    /// Nullable, unlike Classifications and ExcludeMemberClassifications, so a combo may have no
    /// PriceLevels string at all.
    /// </summary>
    public string? PriceLevels { get; set; }
    public bool FinancialOnly { get; set; }
    public string Classifications { get; set; }
    public string ExcludeMemberClassifications { get; set; }
    public int AgeFrom { get; set; }
    public int AgeTo { get; set; }
    public string? Locations { get; set; }
    public short DaysOfWeek { get; set; }
    public string StartTime { get; set; }
    public string EndTime { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public bool ExcludePromo { get; set; }
    public int PLU_Number { get; set; }
    public short DownSizeLimit { get; set; }
    public short UpSizeLimit { get; set; }
    public int zOrder { get; set; }
    public bool WebEnabled { get; set; }
    public short RevenueType { get; set; }
    public bool ShowShortDescription { get; set; }
}
