/*
 * Describes one reservation with its time span, contact details, covers, status and external
 * references. PosTables and TouchTables carry a ReservationID of the same int type as its key.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class ReservationTable : ICloudEntity
    {
        [Key]
        public int ReservationID { get; set; }
        /// <summary>
        /// AllProperties is a raw byte array that defaults to null, and MemberData further down
        /// does the same.
        /// </summary>
        public byte[] AllProperties { get; set; }
        /// <summary>
        /// StartDateTime and EndDateTime are non-nullable, so they read DateTime.MinValue unless
        /// set.
        /// </summary>
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// AllDayEvent, ReservationCovers, Status and Value are nullable, whereas AdultCovers and
        /// ChildCovers further down are plain ints that read 0 when unset.
        /// </summary>
        public bool? AllDayEvent { get; set; }
        public string OwnerKey { get; set; }
        public string ReservationName { get; set; }
        public string ReservationNumber { get; set; }
        public int? ReservationCovers { get; set; }
        public string ReservationAddress { get; set; }
        public string ReservationTable1 { get; set; }
        public string ReservationLocation { get; set; }
        public string AdditionalInfo { get; set; }
        public short? Status { get; set; }
        public decimal? Value { get; set; }
        public string ReservationEMail { get; set; }
        public DateTime LastActivity { get; set; }
        public int AdultCovers { get; set; }
        public int ChildCovers { get; set; }
        public bool Training { get; set; }
        public byte[] MemberData { get; set; }
        public int InterfaceType { get; set; }
        public int InterfaceID { get; set; }
        public string DepositTransaction { get; set; }
        public string ExternalRefId { get; set; }

    }
}
