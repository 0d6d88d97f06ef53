/*
 * Holds one link row keyed by the string Prefix through [Key], and implements ICloudEntity. It
 * carries a short media number, boolean switches and integer surcharge references.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class CardMediaLinksTable : ICloudEntity
{
    [Key]
    public string Prefix { get; set; }
    public string Description { get; set; }
    public short MediaLink { get; set; }
    public bool TaxInvoice { get; set; }
    public DateTime LastChangedDate { get; set; }
    public bool Commission { get; set; }
    public short PlaySound { get; set; }
    public int SurchargeMedia { get; set; }
    public int SurchargePLU { get; set; }
    public int SurchargePLUTaxFree { get; set; }
}
