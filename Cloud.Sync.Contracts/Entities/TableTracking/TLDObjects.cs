/*
 * Describes one object placed on a floor plan, with its position, size, table number, covers,
 * text, image name and colours.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class TLDObjects : ICloudEntity
{
    [Key]
    public int ObjectID { get; set; }
    public string ObjectName { get; set; }
    public short FloorPlanID { get; set; }
    public short ObjectType { get; set; }
    /// <summary>
    /// ObjectLeft, ObjectTop, ObjectWidth and ObjectHeight are short, so each is limited to the
    /// range -32768 to 32767.
    /// </summary>
    public short ObjectLeft { get; set; }
    public short ObjectTop { get; set; }
    public short ObjectWidth { get; set; }
    public short ObjectHeight { get; set; }
    /// <summary>
    /// TableNumber is short here but int in TouchTables and PosTables.
    /// </summary>
    public short TableNumber { get; set; }
    public short Covers { get; set; }
    public string ObjectText { get; set; }
    public string ObjectImageName { get; set; }
    public short ChairAngle { get; set; }
    public string ObjectBackcolour { get; set; }
    public string ObjectForecolour { get; set; }
    public int LocationNumber { get; set; }

}
