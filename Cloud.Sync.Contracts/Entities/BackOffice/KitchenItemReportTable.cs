/*
 * Carries one kitchen item report row keyed by AutoId; TransactionId is a long, the same type as
 * KitchenHeaderReportTable.Id.
 */
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    using System.ComponentModel.DataAnnotations;
    using Cloud.Sync.Contracts.Interfaces;

    public class KitchenItemReportTable: ICloudEntity
    {
        public long Id { get; set; }
        public long TransactionId { get; set; }
        public DateTime Created { get; set; }
        public short Type { get; set; }
        public int ProductId { get; set; }
        public decimal ProducePrice { get; set; }
        public short PrintGroupId { get; set; }
        public short CategoryId { get; set; }
        /// <summary>
        /// TotalTime is a non-nullable DateTime, so unset it reads DateTime.MinValue.
        /// </summary>
        public DateTime TotalTime { get; set; }
        [Key]
        public long AutoId { get; set; }
    }
}
