/*
 * Describes one kitchen order for the KvsId it belongs to, with its status, timing, table, clerk,
 * member and contact details. KitchenItem has a HeaderId column of the same long type as Id here,
 * and KitchenIds is keyed by a short KvsId.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class KitchenHeader : ICloudEntity
    {
        [Key]
        public long Id { get; set; }
        public short KvsId { get; set; }
        /// <summary>
        /// KvsGuid is a non-nullable Guid, defaulting to Guid.Empty, as is TransactionGuid below.
        /// TyroOrderId further down may be null.
        /// </summary>
        public Guid KvsGuid { get; set; }
        public short Status { get; set; }
        public Guid TransactionGuid { get; set; }
        public short LocationId { get; set; }
        public int TerminalId { get; set; }
        /// <summary>
        /// Created, Changed and OrderStartedTime are non-nullable and read DateTime.MinValue if
        /// never assigned.
        /// </summary>
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        /// <summary>
        /// TableId, TableTypeId, Covers, MemberId and OrderTypeId are nullable, so readers must
        /// check HasValue before using them.
        /// </summary>
        public int? TableId { get; set; }
        public short? TableTypeId { get; set; }
        public int? Covers { get; set; }
        public string BookingName { get; set; }
        public int ClerkId { get; set; }
        public string ClerkName { get; set; }
        public int? MemberId { get; set; }
        public string MemberName { get; set; }
        public string OrderId { get; set; }
        public int? OrderTypeId { get; set; }
        public string OrderTypeName { get; set; }
        public bool Sent { get; set; }
        public string MobileNumber { get; set; }
        public string EmailAddress { get; set; }
        public string PagerId { get; set; }
        public int ReceiptId { get; set; }
        public string TerminalName { get; set; }
        public byte[] MemberData { get; set; }
        public long? SortId { get; set; }
        public Guid? TyroOrderId { get; set; }
        /// <summary>
        /// TotalTime is a decimal, not a TimeSpan, and this class fixes no unit for it.
        /// </summary>
        public decimal TotalTime { get; set; }
        public DateTime OrderStartedTime { get; set; }
        public string SaleAllergens { get; set; }
        public short SpyStatus { get; set; }

    }
}
