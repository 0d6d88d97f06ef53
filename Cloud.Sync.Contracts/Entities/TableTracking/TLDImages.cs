/*
 * Stores one image's bytes under an int ImageID key, together with a name and an object type.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class TLDImages : ICloudEntity
{
    [Key]
    public int ImageID { get; set; }
    public string ImageName { get; set; }
    public short ObjectType { get; set; }
    public byte[] ImageData { get; set; }

}
