/*
 * Holds one combo link row keyed by ComboLinkID through [Key]. ComboID and ComboProductSizeID are
 * long values of the same type as the keys of ComboTable and ComboProductSizeTable.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ComboLinksTable: ICloudEntity
{
    [Key]
    public long ComboLinkID { get; set; }
    public long ComboID { get; set; }
    public string ComboLinkName { get; set; }
    public int ComboLinkType { get; set; }
    public int ComboLinkQty { get; set; }
    public int ComboLinkValue { get; set; }
    public int ComboLinkDefault { get; set; }
    public int zOrder { get; set; }
    public decimal FixedPrice { get; set; }
    public short IsStaticPrice { get; set; }
    public long ComboProductSizeID { get; set; }
}
