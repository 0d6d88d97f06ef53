/*
 * Carries one media row keyed by the short MediaNumber, with descriptions, GL lookups, XCR
 * exchange settings, and foreign currency, points, tax and rounding flags.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MediaDescriptionTable : ICloudEntity
    {
        [Key]
        public short MediaNumber { get; set; }
        /// <summary>
        /// This entity marks its strings string?, unlike the others here, so with nullable
        /// annotations enabled the compiler expects a null check before use.
        /// </summary>
        public string? MediaDescription { get; set; }
        public string? MediaDefaultDescription { get; set; }
        public bool GL_Link { get; set; }
        public string? GL_AccountLookup { get; set; }
        public string? GL_DescriptionLookup { get; set; }
        public string? XCRMediaType { get; set; }
        /// <summary>
        /// XCRExchangeRate is a double and ForeignCurrencyRate below is a float: two separate rate
        /// columns of different precision.
        /// </summary>
        public double XCRExchangeRate { get; set; }
        /// <summary>
        /// These XCR settings and Active are shorts, not bools, so more than two values fit.
        /// </summary>
        public short XCRChangeAllowed { get; set; }
        public short XCRLessOrderTotal { get; set; }
        public short XCROnePaymOrder { get; set; }
        public Guid rowguid { get; set; }
        public short HistoryMediaNumber { get; set; }
        public short Active { get; set; }
        public string? StatusFlags { get; set; }
        public DateTime MediaChangeDate { get; set; }
        /// <summary>
        /// Nullable, so a media row can have no PLU.
        /// </summary>
        public int? PLU_Number { get; set; }
        public bool IsForeignCurrency { get; set; }
        public float ForeignCurrencyRate { get; set; }
        public bool AwardPoints { get; set; }
        public bool GSTExempt { get; set; }
        public bool NoChangeGiven { get; set; }
        public string? Mapping1 { get; set; }
        public string? Mapping2 { get; set; }
        public bool SupportRounding { get; set; }
    }
}
