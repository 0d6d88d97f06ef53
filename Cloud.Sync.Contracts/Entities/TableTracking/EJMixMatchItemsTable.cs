/*
 * Holds one row of mix-match item data for a sale line. It is shaped like EJCampaignItemsTable but
 * is linked through a nullable MMGUID instead of a CampaignGUID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking;
public class EJMixMatchItemsTable : ICloudEntity
{

    /// <summary>
    /// The key is the row's own ID Guid rather than DetailGUID, so several rows may share one
    /// DetailGUID.
    /// </summary>
    [Key]
    public Guid ID { get; set; }
    public Guid TransactionGUID { get; set; }
    public Guid DetailGUID { get; set; }
    public float Qty { get; set; }
    public decimal ItemPrice { get; set; }
    public int PriceLevel { get; set; }
    public string PossibleRules { get; set; }
    public int AppliedRule { get; set; }
    public decimal DiscountAmount { get; set; }
    public Guid? MMGUID { get; set; }

}
