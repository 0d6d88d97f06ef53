/*
 * Links a security group to a security object and gives the pair an Allow value. Both IDs carry
 * [Key], so the pair identifies a row.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SecurityGroupObjectTable : ICloudEntity
    {
        [Key]
        public short SecurityGroupID { get; set; }
        [Key]
        public short SecurityObjectID { get; set; }
        public short Allow { get; set; }
    }
}
