/*
 * Carries one kitchen header report row keyed by AutoId; Id is an ordinary long column beside the
 * KVS, location, terminal, clerk, member, table and order details.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class KitchenHeaderReportTable: ICloudEntity
    {
        public long Id { get; set; }
        public short KvsId { get; set; }
        public short LocationId { get; set; }
        public int TerminalId { get; set; }
        public DateTime Created { get; set; }
        public DateTime Bumped { get; set; }
        public int ClerkId { get; set; }
        public int MemberId { get; set; }
        public int TableId { get; set; }
        public int Covers { get; set; }
        /// <summary>
        /// OrderId is text, unlike the int ids around it.
        /// </summary>
        public string OrderId { get; set; }
        public int OrderTypeId { get; set; }
        /// <summary>
        /// TotalHeldTime and TotalOrderTime are non-nullable DateTime values rather than TimeSpan,
        /// so unset they read DateTime.MinValue.
        /// </summary>
        public DateTime TotalHeldTime { get; set; }
        public DateTime TotalOrderTime { get; set; }

        [Key]
        public long AutoId { get; set; }
    }
}
