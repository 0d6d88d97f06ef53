/*
 * Ties a floor plan, layout and location to a start time, a finish time and seven weekday flags.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;


namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class TLDTimes : ICloudEntity
{
    [Key]
    public short ID { get; set; }
    public short FloorPlanID { get; set; }
    public short LayoutID { get; set; }
    public short Location_Number { get; set; }
    /// <summary>
    /// StartTime and FinishTime are non-nullable DateTime values and read DateTime.MinValue if
    /// never set.
    /// </summary>
    public DateTime StartTime { get; set; }
    public DateTime FinishTime { get; set; }
    /// <summary>
    /// Each weekday has its own flag, so any combination of days can be stored, including none.
    /// </summary>
    public bool Monday { get; set; }
    public bool Tuesday { get; set; }
    public bool Wednesday { get; set; }
    public bool Thursday { get; set; }
    public bool Friday { get; set; }
    public bool Saturday { get; set; }
    public bool Sunday { get; set; }

}
