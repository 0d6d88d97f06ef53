/*
 * Describes one suite booking, keyed by EventDetailSuiteID, with an EventDetailID, location and
 * SuiteID. Account, clerk, guest count and minors flag are nullable, so they can be left unset.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventDetailSuiteTable : ICloudEntity
    {
        [Key]
        public int EventDetailSuiteID { get; set; }
        public int EventDetailID { get; set; }
        public short LocationNumber { get; set; }
        public int SuiteID { get; set; }
        public int? AccountNumber { get; set; }
        public int? ClerkNumber { get; set; }
        public string PriceList { get; set; }
        public string HostName { get; set; }
        public string ContactNumber { get; set; }
        public short? GuestCount { get; set; }
        public bool? MinorsPresent { get; set; }
        /// <summary>
        /// ArrivalTime is a string, unlike the TimeSpan times on EventDetailTable, so the type
        /// imposes no time format.
        /// </summary>
        public string ArrivalTime { get; set; }
        public string CaptainsNotes { get; set; }
        public string Notes { get; set; }
        public bool HostAuthorised { get; set; }
        public int? EDOAccount { get; set; }
        public int? ADOAccount { get; set; }
        /// <summary>
        /// BookingStatus is a required int while PortalStatus is nullable, so only the portal
        /// status can be absent.
        /// </summary>
        public int BookingStatus { get; set; }
        public int? PortalStatus { get; set; }
        public bool OrderReminderSent { get; set; }
    }
}
