/*
 * Stores alternate text for one inventory code at one location and LCID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class ProductLanguageTable : ICloudEntity
{
    /// <summary>
    /// Location_Number, LCID and Inventory_Code are all marked [Key] and together identify a row.
    /// </summary>
    [Key]
    public short Location_Number { get; set; }
    [Key]
    public int LCID { get; set; }
    [Key]
    public string Inventory_Code { get; set; }
    public string AlternateText { get; set; }

}
