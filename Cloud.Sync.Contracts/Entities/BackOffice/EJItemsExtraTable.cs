/*
 * Holds extra values for one line, keyed by an Int64 ID, separately from EJItemsTable. Most of its
 * decimal fields are nullable, so null can mark a value that was not recorded. Rebate, ItemPrice
 * and AppliedCount are non-nullable and read zero by default.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJItemsExtraTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        public int JoinRenewPoints { get; set; }

        public Decimal Rebate { get; set; }

        public DateTime? SoldDateTime { get; set; }

        public int? SoldTerminalId { get; set; }

        public bool PLBRestricted { get; set; }

        public int? AuthorisedClerkId { get; set; } 
        public decimal ItemPrice { get; set; }

        public decimal AppliedCount { get; set; }

        /// <summary>
        /// NewStockOnHand is a double here but a Single in EJRecipeUsageTable.
        /// </summary>
        public double NewStockOnHand { get; set; }
        
        public decimal? MediaDiscountValue { get; set; } 

        public decimal? MediaMMValue { get; set; } 

        public decimal? WholesaleDiscount { get; set; } 

        public decimal? WholesaleDiscountEx { get; set; } 

        public decimal? WholesaleRebate { get; set; } 

        public decimal? WholesaleRebateEx { get; set; } 

        public string ExternalID { get; set; } 

        public string Integrator { get; set; }  
        public decimal? PromoValue { get; set; } 
        public decimal? NonSaleItemValue { get; set; }

    }
}
