/*
 * Names one layout for a location. TLDFloorPlans and TLDTimes hold LayoutID columns of the same
 * short type as this key.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class TLDLayouts : ICloudEntity
{
    [Key]
    public short LayoutID { get; set; }
    public string LayoutName { get; set; }
    public short Location_Number { get; set; }

}
