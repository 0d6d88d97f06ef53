/*
 * A security group record, keyed by a short SecurityGroupID. It holds a name, a Guid rowguid,
 * status flags text, a single menu option and a zOrder value.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SecurityGroupTable : ICloudEntity
    {
        [Key]
        public short SecurityGroupID { get; set; }
        public string SecurityGroupName { get; set; }
        public Guid rowguid { get; set; }
        public string StatusFlags { get; set; }
        public bool SingleMenuGroup { get; set; }
        public int zOrder { get; set; }
    }
}
