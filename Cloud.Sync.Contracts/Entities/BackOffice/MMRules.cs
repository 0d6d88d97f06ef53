/*
 * Carries one record keyed by MMID as a plain set of get/set properties, with no logic or
 * validation. The only annotation is [Key] from System.ComponentModel.DataAnnotations. Nothing
 * here checks how related fields fit together, such as StartDate against EndDate or AgeFrom
 * against AgeTo, so any such rule rests with whatever writes them.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MMRules : ICloudEntity
    {
        /// <summary>
        /// [Key] marks MMID as the identifier, so each record needs its own MMID.
        /// </summary>
        [Key]
        public int MMID { get; set; }
        public string RuleName { get; set; }
        public short RuleType { get; set; }
        public int FamilyID { get; set; }
        public short Override { get; set; }
        /// <summary>
        /// Value1 to Value15 are nullable doubles, so null stays distinct from 0. Being double, a
        /// fraction such as 0.1 is stored inexactly.
        /// </summary>
        public double? Value1 { get; set; }
        public double? Value2 { get; set; }
        public double? Value3 { get; set; }
        public double? Value4 { get; set; }
        public double? Value5 { get; set; }
        public double? Value6 { get; set; }
        public double? Value7 { get; set; }
        public double? Value8 { get; set; }
        public double? Value9 { get; set; }
        public double? Value10 { get; set; }
        public double? Value11 { get; set; }
        public double? Value12 { get; set; }
        public double? Value13 { get; set; }
        public double? Value14 { get; set; }
        public double? Value15 { get; set; }
        /// <summary>
        /// String1 to String15 have no length or format declared here.
        /// </summary>
        public string String1 { get; set; }
        public string String2 { get; set; }
        public string String3 { get; set; }
        public string String4 { get; set; }
        public string String5 { get; set; }
        public string String6 { get; set; }
        public string String7 { get; set; }
        public string String8 { get; set; }
        public string String9 { get; set; }
        public string String10 { get; set; }
        public string String11 { get; set; }
        public string String12 { get; set; }
        public string String13 { get; set; }
        public string String14 { get; set; }
        public string String15 { get; set; }
        /// <summary>
        /// LastChangedDate, StartDate and EndDate are non-nullable, so a record built without them
        /// holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LastChangedDate { get; set; }
        public bool Disabled { get; set; }
        public bool MembersOnly { get; set; }
        public short DaysOfWeek { get; set; }
        /// <summary>
        /// StartTime and EndTime are strings rather than TimeSpan, so parsing or ordering them is
        /// left to callers.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Locations { get; set; }
        public string PriceLevels { get; set; }
        public string Classifications { get; set; }
        public int zOrder { get; set; }
        public bool VoucherOnly { get; set; }
        public bool ECStructure { get; set; }
        /// <summary>
        /// LimitValue is a nullable decimal, while Rebate below is non-nullable and reads 0 until
        /// set.
        /// </summary>
        public decimal? LimitValue { get; set; }
        public byte[] UpsaleImage { get; set; }
        public bool ECStrusture { get; set; }
        public int MaxTriggerQty { get; set; }
        public bool FinaliseToMedia { get; set; }
        public short MediaNumber { get; set; }
        public decimal Rebate { get; set; }
        public short SelectedPriceLevel { get; set; }
        public int AgeFrom { get; set; }
        public int AgeTo { get; set; }
        public bool ActOnGP { get; set; }
        public string ExcludeMemberClassifications { get; set; }
        public bool FinancialOnly { get; set; }
        /// <summary>
        /// RebateType is a byte, which limits it to 0 through 255.
        /// </summary>
        public byte RebateType { get; set; }
        public bool ApplyToInstructions { get; set; }
        public bool ReverseOrder { get; set; }
        public bool DontSplitLines { get; set; }
        public bool WebDisabled { get; set; }
        public string Message { get; set; }
    }
}
