/*
 * Describes one floor plan with its name, layout, width, height and image name.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class TLDFloorPlans : ICloudEntity
{
    /// <summary>
    /// FloorPlanID is a short key, matching the type of the FloorPlanID columns in TLDObjects and
    /// TLDTimes.
    /// </summary>
    [Key]
    public short FloorPlanID { get; set; }
    public string FloorPlanName { get; set; }
    public short LayoutID { get; set; }
    public short Width { get; set; }
    public short Height { get; set; }
    public string ImageName { get; set; }

}
