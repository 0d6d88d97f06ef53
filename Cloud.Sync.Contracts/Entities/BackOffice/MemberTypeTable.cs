/*
 * Carries one record keyed by Membership_Type as plain get/set properties with no logic. Loyalty
 * and LoyaltyMultiplier are float and money amounts are decimal. The Tier values are nullable, so
 * an absent tier bound stays null instead of 0.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MemberTypeTable : ICloudEntity
    {
        /// <summary>
        /// The key is a short, so type numbers range from -32768 to 32767.
        /// </summary>
        [Key]
        public short Membership_Type { get; set; }
        public string Membership_Type_Description { get; set; }
        public decimal FeePayable { get; set; }
        public DateTime? RenewalDate { get; set; }
        public string Member_Group_Desc { get; set; }
        public float Loyalty { get; set; }
        public short? DaysPaid { get; set; }
        public short? ResetBalance { get; set; }
        public Guid rowguid { get; set; }
        public short LocationGroup { get; set; }
        public float LoyaltyMultiplier { get; set; }
        public short MemberTypePriceLevel { get; set; }
        public decimal GroupMinSpend { get; set; }
        public short PointsExpiryPeriod { get; set; }
        /// <summary>
        /// StartTime and EndTime are strings, so parsing them is left to callers.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public short DaysOfWeek { get; set; }
        public int RedemptionRatio { get; set; }
        /// <summary>
        /// ClassTypeChangeDate and ResetDate are non-nullable and read DateTime.MinValue until set,
        /// unlike the nullable RenewalDate.
        /// </summary>
        public DateTime ClassTypeChangeDate { get; set; }
        public short ResetDay { get; set; }
        public DateTime ResetDate { get; set; }
        public int WebRedemptionRatio { get; set; }
        public int DaysBeforeReset { get; set; }
        /// <summary>
        /// Nothing here checks that TierMin does not exceed TierMax.
        /// </summary>
        public decimal? TierMin { get; set; }
        public decimal? TierMax { get; set; }
        public decimal? TierMaintenance { get; set; }
        public int? TierMinPeriod { get; set; }
        public string SubClub { get; set; }
        public int VisitationPoints { get; set; }
        public int BirthdayPoints { get; set; }
        public short Terms { get; set; }
        public decimal PointsPayDiscountPercent { get; set; }
        public short PointsPayDiscountMedia { get; set; }
        public bool ResetCreditLimit { get; set; }
        public decimal CreditLimitAmount { get; set; }
        public short PostResetAmountToMedia { get; set; }
        public short? DiscountExpenseMedia { get; set; }
        public decimal? ClassificationDiscountPercentage { get; set; }
        public short? ClassificationDiscountMedia { get; set; }
    }
}
