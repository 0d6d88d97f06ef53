/*
 * A surcharge rule. It holds an amount and type, enabled and auto-apply flags, and a PLU number.
 * It is scoped by product family, price levels, classifications, locations, days of the week, time
 * and date windows and an age range. It also has tax flags, a member classification exclusion and
 * web and members-only options.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SurchargeTable : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public short Type { get; set; }
        public double Amount { get; set; }
        public short ProductFamily { get; set; }
        /// <summary>
        /// Price levels, classifications and locations are each held as a single string rather than
        /// a list, so any splitting happens outside this class.
        /// </summary>
        public string PriceLevels { get; set; }
        public string Classifications { get; set; }
        public string Locations { get; set; }
        /// <summary>
        /// All days of the week fit in one short. This class does not show how they are encoded.
        /// </summary>
        public short DaysOfWeek { get; set; }
        /// <summary>
        /// Start and end times are strings, while start and end dates are non-nullable DateTime
        /// values.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public short AutoApply { get; set; }
        public int zOrder { get; set; }
        public int PLU_Number { get; set; }
        public int AgeFrom { get; set; }
        public int AgeTo { get; set; }
        public bool TaxOnly { get; set; }
        public bool Tax1 { get; set; }
        public bool Tax2 { get; set; }
        public bool Tax3 { get; set; }
        public bool Tax4 { get; set; }
        public string ExcludeMemberClassifications { get; set; }
        public bool WebEnabled { get; set; }
        public bool MembersOnly { get; set; }
    }
}
