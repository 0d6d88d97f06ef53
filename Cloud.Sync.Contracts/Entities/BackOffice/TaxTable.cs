/*
 * A tax definition keyed by a short TaxID. It holds the rate, the calculation basis, a minimum
 * threshold and a display flag. It also holds a separate input tax description, flag and rate, a
 * GL tax code and a change date.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TaxTable : ICloudEntity
    {
        [Key]
        public short TaxID { get; set; }
        public bool Active { get; set; }
        public string Description { get; set; }
        public string Style { get; set; }
        public short CalculateOn { get; set; }
        /// <summary>
        /// Percentage is a double while MinThreshold is a float, so the two are stored with
        /// different precision.
        /// </summary>
        public double Percentage { get; set; }
        public float MinThreshold { get; set; }
        public bool Display { get; set; }
        public string InputTAXDescription { get; set; }
        public bool InputTAXActive { get; set; }
        public double InputTAXPercent { get; set; }
        public string GLTaxCode { get; set; }
        public DateTime TaxChangeDate { get; set; }
    }
}
