/*
 * Carries campaign data for one member in one campaign; Member_Number and CampaignID both carry
 * [Key], so the pair identifies a row.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MemberCampaignTable : ICloudEntity
    {
        [Key]
        public int Member_Number { get; set; }

        [Key]
        public int CampaignID { get; set; }

        public string CampaignData { get; set; }
    }
}
