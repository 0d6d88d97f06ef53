/*
 * Holds one header record as a flat set of auto-properties with no behaviour of its own.
 * AHTransactionID carries [Key] as its identity, and the class implements ICloudEntity. Money
 * amounts use decimal, while counts and references use int or long.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class AccountHeaderTable : ICloudEntity
{
    [Key]
    public long AHTransactionID { get; set; }
    public int AHTerminalID { get; set; }
    public long AHReceiptNumber { get; set; }
    public int AHSaleLocation { get; set; }
    public int AHInventoryLocation { get; set; }
    public DateTime AHTransactionDateTime { get; set; }
    public int AHSalesPerson { get; set; }
    public int AHMemberAccount { get; set; }
    /// <summary>
    /// decimal keeps base-ten amounts exact, so 0.10 plus 0.20 is exactly 0.30 here.
    /// </summary>
    public decimal AHChargeTotal { get; set; }
    public decimal AHPaymentTotal { get; set; }
    public int AHPeriod { get; set; }
    public decimal AHTAXFREE { get; set; }
    public string? AHPurchaseOrder { get; set; }
    public decimal AHSaleTotal { get; set; }
    public decimal AHSaleTotalCost { get; set; }
    public decimal AHSaleTotalEX { get; set; }
    public long AHEJLINK { get; set; }
    public string? AHRegistrationNumber { get; set; }
    public int? AHOdometerReading { get; set; }
}
