/*
 * Carries one record identified by the pair FamilyID and FamilyProductCode, both marked [Key], so
 * one FamilyID can appear with different product codes.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ProductFamilyTable : ICloudEntity
    {
        [Key]
        public int FamilyID { get; set; }
        [Key]
        public string FamilyProductCode { get; set; }
        public DateTime? ProductFamilyChangeDate { get; set; }
        public int SortOrder { get; set; }
    }
}
