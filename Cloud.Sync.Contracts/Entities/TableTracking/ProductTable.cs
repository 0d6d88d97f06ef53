/*
 * Describes one product at a location: its descriptions, prices, cost, grouping, servings, notes
 * and image bytes.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class ProductTable : ICloudEntity
{
    /// <summary>
    /// LocationNumber and PLU_Number together form the key. A PLU_Number can therefore repeat
    /// across locations but occurs at most once per location.
    /// </summary>
    [Key]
    public int LocationNumber { get; set; }
    [Key]
    public int PLU_Number { get; set; }
    public string Description { get; set; }
    public string PosDisplay { get; set; }
    public decimal Price { get; set; }
    public int TimeToMake { get; set; }
    public int AvailableServings { get; set; }
    public string Inventory_Code { get; set; }
    public decimal CostPrice { get; set; }
    public short StockCategory { get; set; }
    /// <summary>
    /// Product_Group is a float, while MasterGroupNumber and PrintGroupNumber below are short.
    /// </summary>
    public float Product_Group { get; set; }
    public short MasterGroupNumber { get; set; }
    public short PrintGroupNumber { get; set; }
    public bool Instruction { get; set; }
    public string Stock_Notes { get; set; }
    public string SizeDesc { get; set; }
    public decimal Price2 { get; set; }
    public byte[] SellImage { get; set; }
    public int DefaultAvailableServings { get; set; }
    public string Stock_Ingredients { get; set; }

}
