/*
 * Holds one action row as plain auto-properties keyed by ActionID through [Key], and implements
 * ICloudEntity. Integer type codes sit beside the decimal Price and Value amounts and a few
 * boolean switches.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class ActionTable:ICloudEntity
{
    [Key]
    public int ActionID { get; set; }
    /// <summary>
    /// Non-nullable string with no initializer, so it stays null until a value is assigned.
    /// </summary>
    public string ActionName { get; set; }
    public int ActionType { get; set; }
    public DateTime ActionChangeDate { get; set; }
    public int FreeProductType { get; set; }
    public int FamilyID { get; set; }
    public int PLU_Number { get; set; }
    public int Qty { get; set; }
    public int PriceChangeType { get; set; }
    public int PriceLevel { get; set; }
    public decimal Price { get; set; }
    public int PointsType { get; set; }
    public int Points { get; set; }
    public decimal Value { get; set; }
    public bool InitialTopUpOnly { get; set; }
    public bool ApplyToMedia { get; set; }
    public int MediaNumber { get; set; }
    public bool AutoExecute { get; set; }
}
