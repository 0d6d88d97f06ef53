/*
 * Holds one line record as plain auto-properties keyed by AICounter through [Key], and implements
 * ICloudEntity. AITransactionID has the same long type as the AHTransactionID key in
 * AccountHeaderTable.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class AccountItemsTable:ICloudEntity
{
    [Key]
    public long AICounter { get; set; }
    public long AITransactionID { get; set; }
    public int AIProductPLU { get; set; }
    public Guid AIProductGUID { get; set; }
    /// <summary>
    /// float keeps about seven significant digits, so a quantity of 0.1 is stored as about
    /// 0.100000001, unlike the decimal amounts that follow.
    /// </summary>
    public float AIQty { get; set; }
    public decimal AITotal { get; set; }
    public decimal AITotalEX { get; set; }
    public decimal AITaxFree { get; set; }
    public decimal AITotalCost { get; set; }
    public int AILineCounter { get; set; }
    public int AIPriceLevel { get; set; }
    public int AISalesPerson { get; set; }
    public string? AIBarcode { get; set; }
    public short AIPromotion { get; set; }
    public short AIOffer { get; set; }
    public short AIWholesale { get; set; }
    public int AISaleLocation { get; set; }
    public int AIInventoryLocation { get; set; }
    public decimal AINormalPrice { get; set; }
    public long AITaxes { get; set; }
    public string? AIString { get; set; }
    public decimal AITAXVALUE { get; set; }
}
