/*
 * Holds an ID keyed by [Key], a name string and raw image bytes, and implements ICloudEntity.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class Allergens:ICloudEntity
{
    [Key]
    public int ID { get; set; }
    public string Name { get; set; }
    public byte[] Image { get; set; }
}
