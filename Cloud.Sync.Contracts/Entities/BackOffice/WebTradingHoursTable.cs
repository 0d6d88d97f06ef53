/*
 * Holds one named trading period for a location; start and end are required DateTime values, while
 * DaysOfWeek and TradingDate are nullable, so a row may set either, both or neither.
 */
#nullable disable
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class WebTradingHoursTable : ICloudEntity
{
    [Key]
    public int TradingPeriodId { get; set; }

    public string TradingPeriodName { get; set; }

    public short LocationId { get; set; }

    public byte? DaysOfWeek { get; set; }

    public DateTime? TradingDate { get; set; }

    public DateTime TradingPeriodStart { get; set; }

    public DateTime TradingPeriodEnd { get; set; }
}
