/*
 * Carries one classification held by one member, keyed on the MemberID and ClassificationID pair,
 * with fees, dates and flags.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MemberClassificationTable : ICloudEntity
    {
        [Key]
        public int MemberID { get; set; }

        [Key]
        public short ClassificationID { get; set; }

        public decimal Fees { get; set; }

        public DateTime RenewalDate { get; set; }
        
        public DateTime JoinDate { get; set; }

        public bool GamingTier { get; set; }

        /// <summary>
        /// Only Last_Paid_Date is nullable; RenewalDate and JoinDate read DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime? Last_Paid_Date { get; set; }

        public bool HomeClub { get; set; }
    }
}
