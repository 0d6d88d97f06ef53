/*
 * Carries one record of per-product money amounts and quantities. It is keyed by Id rather than by
 * CounterID, Location_Number or ProductGUID, so those three can repeat across records. Money
 * amounts are decimal and quantities are double. None of them is nullable, so unset values read as
 * 0.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PeriodLocationSummaryItemTable : ICloudEntity
    {
        public long CounterID { get; set; }
        public short Location_Number { get; set; }
        public Guid ProductGUID { get; set; }
        public decimal Purchases { get; set; }
        public decimal NetTransfers { get; set; }
        public decimal OpeningStock { get; set; }
        public decimal ClosingStock { get; set; }
        public decimal DrawFromTransfers { get; set; }
        public decimal TransferInCost { get; set; }
        public decimal TransferOutCost { get; set; }
        public decimal SalesTotalInc { get; set; }
        public decimal SalesTotalEx { get; set; }
        public decimal StocktakeVariance { get; set; }
        public decimal StockWriteOffVariance { get; set; }
        public decimal Rebates { get; set; }
        public double OpeningStockQty { get; set; }
        public double PurchasesQty { get; set; }
        public double NetTransfersQty { get; set; }
        public double DrawFromTransfersQty { get; set; }
        public double ClosingStockQty { get; set; }
        public double SalesQty { get; set; }
        public double StocktakeVarianceQty { get; set; }
        public double StockWriteOffVarianceQty { get; set; }

        /// <summary>
        /// [Key] sits on Id at the end of the class; the attribute works the same wherever the
        /// property is declared.
        /// </summary>
        [Key]
        public int Id { get; set; }
    }
}
