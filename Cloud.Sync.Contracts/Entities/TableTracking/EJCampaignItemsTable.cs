/*
 * Holds one row of campaign item data tied to a sale line. It implements ICloudEntity, so it can
 * be carried as the Entity of a Payload change.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;

public class EJCampaignItemsTable : ICloudEntity
{
    [Key]
    public Guid ID { get; set; }
    public Guid TransactionGUID { get; set; }
    /// <summary>
    /// DetailGUID has the same type as EJDetailTable's key, DetailGUID, and TransactionGUID above
    /// matches EJDetailTable.TransactionGUID.
    /// </summary>
    public Guid DetailGUID { get; set; }
    public float Qty { get; set; }
    public decimal ItemPrice { get; set; }
    public int PriceLevel { get; set; }
    public string PossibleRules { get; set; }
    public int CountedRule { get; set; }
    public int AppliedRule { get; set; }
    public decimal DiscountAmount { get; set; }
    public Guid? CampaignGUID { get; set; }
    public long ParentDetailID { get; set; }
    public decimal StandardDrink { get; set; }

}
