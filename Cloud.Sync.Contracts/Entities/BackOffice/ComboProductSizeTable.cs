/*
 * Holds one size row keyed by ComboProductSizeID through [Key]. Its ComboID is a long matching
 * ComboTable's key type, alongside a PLU number, a default flag and a zOrder.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ComboProductSizeTable:ICloudEntity
{
    [Key]
    public long ComboProductSizeID { get; set; }
    public long ComboID { get; set; }
    public string ComboProductSizeName { get; set; }
    public int ComboProductSizePLU_Number { get; set; }
    public bool ComboProductSizeDefault { get; set; }
    public int zOrder { get; set; }
}
