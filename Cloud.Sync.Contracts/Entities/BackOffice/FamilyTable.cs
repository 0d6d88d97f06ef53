/*
 * Carries one family row keyed by FamilyID, with its name, change date, the mxm_ fields, web and
 * VAST flags, and display colour and font settings.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class FamilyTable : ICloudEntity
    {
        [Key]
        public int FamilyID { get; set; }
        public string FamilyName { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime FamilyChangeDate { get; set; }
        public short mxm_type { get; set; }
        public string mxm_details { get; set; }
        public short mxm_location { get; set; }
        public short IncludeInBarrelDraw { get; set; }
        public bool IsWebFamily { get; set; }
        public bool IsVASTFamily { get; set; }
        /// <summary>
        /// Colours are plain ints and FontSize is a short; no conversion happens in this class.
        /// </summary>
        public int BackColour { get; set; }
        public int FontColour { get; set; }
        public short FontSize { get; set; }
    }
}
