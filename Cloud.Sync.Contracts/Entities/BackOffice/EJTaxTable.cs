/*
 * Holds tax amounts for one row keyed by ID. There are four VAT and four USA decimal slots, four
 * Int16 TaxId fields, and a TaxExempt amount, all non-nullable and zero by default.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EJTaxTable : ICloudEntity
    {
        [Key]
        public Int64 ID { get; set; }

        public Decimal VAT1 { get; set; }

        public Decimal VAT2 { get; set; }

        public Decimal VAT3 { get; set; }

        public Decimal VAT4 { get; set; }

        public Decimal USA1 { get; set; }

        public Decimal USA2 { get; set; }

        public Decimal USA3 { get; set; }

        public Decimal USA4 { get; set; }

        /// <summary>
        /// Four numbered Int16 tax ids, matching the four numbered slots in count.
        /// </summary>
        public Int16 TaxId1 { get; set; }

        public Int16 TaxId2 { get; set; }

        public Int16 TaxId3 { get; set; }

        public Int16 TaxId4 { get; set; }

        public Decimal TaxExempt { get; set; }

    }
}
