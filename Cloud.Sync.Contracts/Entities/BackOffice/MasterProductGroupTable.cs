/*
 * Carries one master product group keyed by a short MasterGroup, with a description, an optional
 * change date, GL codes and a rowguid.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class MasterProductGroupTable : ICloudEntity
    {
        /// <summary>
        /// InventoryGrpTable.MasterGroup is a float, so matching the two needs a conversion.
        /// </summary>
        [Key]
        public short MasterGroup { get; set; }

        public string MasterGroupDescription { get; set; }

        public DateTime? MasterGrpChangeDate { get; set; }

        public string GLCode { get; set; }

        public Guid rowguid { get; set; }

        public string GLEC { get; set; }
    }
}
