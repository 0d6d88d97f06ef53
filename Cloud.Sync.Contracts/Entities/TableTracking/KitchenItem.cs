/*
 * Describes one item line of a kitchen order: its product, quantity, status, seat, print group and
 * timing. HeaderId has the same long type as KitchenHeader.Id, and DetailGuid has the same type as
 * EJDetailTable.DetailGUID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class KitchenItem : ICloudEntity
    {
        [Key]
        public long Id { get; set; }
        public long HeaderId { get; set; }
        public Guid KvsGuid { get; set; }
        public Guid DetailGuid { get; set; }
        public short Status { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public short Type { get; set; }
        /// <summary>
        /// Qty is a float like EJDetailTable.Qty, so fractional amounts are stored approximately.
        /// </summary>
        public float Qty { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal ProducePrice { get; set; }
        /// <summary>
        /// ParentGuid and SeatId further down may be null, while PrintGroupId and CategoryId are
        /// short values that read 0 when unset.
        /// </summary>
        public Guid? ParentGuid { get; set; }
        public short PrintGroupId { get; set; }
        public string PrintGroupName { get; set; }
        public int? SeatId { get; set; }
        public short CategoryId { get; set; }
        public bool IsMultiLineText { get; set; }
        public string ProductShortName { get; set; }
        public bool Served { get; set; }
        public string ProductNotes { get; set; }
        public string SeatName { get; set; }
        /// <summary>
        /// ItemTime is a decimal amount. ItemStartedTime is non-nullable and reads
        /// DateTime.MinValue if never set.
        /// </summary>
        public decimal ItemTime { get; set; }
        public DateTime ItemStartedTime { get; set; }
        public string ProductAllergen { get; set; }
        public bool PrePrep { get; set; }
        public short SpyStatus { get; set; }
    }
}
