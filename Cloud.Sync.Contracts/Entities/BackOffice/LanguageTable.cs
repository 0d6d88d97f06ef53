/*
 * Carries one language row keyed by its int LCID, with a description and an ISO code string.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class LanguageTable : ICloudEntity
    {
        [Key]
        public int LCID { get; set; }
        public string Description { get; set; }
        public string ISO { get; set; }
    }
}
