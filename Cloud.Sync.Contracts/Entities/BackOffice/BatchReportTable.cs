/*
 * Holds one batch row as plain auto-properties keyed by BatchID through [Key], and implements
 * ICloudEntity. Short fields hold interval and day values, and nullable DateTime fields let times
 * be absent.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class BatchReportTable:ICloudEntity
{
    [Key]
    public int BatchID { get; set; }
    public string BatchDescription { get; set; }
    public short Destination { get; set; }
    public short ReportInterval { get; set; }
    /// <summary>
    /// Nullable, so a row can carry no time; NextReport further down follows the same rule.
    /// </summary>
    public DateTime? ReportTime { get; set; }
    public short ReportDay { get; set; }
    public short ReportMonthDay { get; set; }
    public string? DestinationFormat { get; set; }
    public string? DestinationFolder { get; set; }
    public string FTPPath { get; set; }
    public string FTPConfigFile { get; set; }
    /// <summary>
    /// short holds -32768 to 32767, so any value stored here must fit that range.
    /// </summary>
    public short FTPPort { get; set; }
    public string Email { get; set; }
    public int Clerk_Number { get; set; }
    public string Report { get; set; }
    public string ReportDescription { get; set; }
    public string ReportValues { get; set; }
    public DateTime? NextReport { get; set; }
    public bool HideFilters { get; set; }
    public int LocationGrp { get; set; }
    public bool IsFixedFileName { get; set; }
    public string FixedFileName { get; set; }
    public bool IncludeHeaderRow { get; set; }
    public string DailyRunTimes { get; set; }
    public int? FTPConfigId { get; set; }
}
