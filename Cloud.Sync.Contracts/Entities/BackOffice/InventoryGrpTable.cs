/*
 * Carries one inventory group row keyed by a float Group_Number, with its description, master
 * group, rate, GP minimum and maximum bands, and optional MC_ hierarchy ids.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class InventoryGrpTable : ICloudEntity
    {
        /// <summary>
        /// A float key matches only on an exactly equal value, so a number such as 1.1 has to
        /// round-trip unchanged to find its row.
        /// </summary>
        [Key]
        public float Group_Number { get; set; }
        public string Group_Description { get; set; }
        public float MasterGroup { get; set; }
        public DateTime? ProductGrpChangeDate { get; set; }
        public decimal Rate { get; set; }
        public Guid rowguid { get; set; }
        /// <summary>
        /// Four GP bands, each with a Min and a Max column; the class does not check a Min against
        /// its Max.
        /// </summary>
        public float GP1Min { get; set; }
        public float GP2Min { get; set; }
        public float GP3Min { get; set; }
        public float GP4Min { get; set; }
        public float GP1Max { get; set; }
        public float GP2Max { get; set; }
        public float GP3Max { get; set; }
        public float GP4Max { get; set; }
        public short IncludeInBarrelDraw { get; set; }
        public bool WetStock { get; set; }
        /// <summary>
        /// Nullable ints, so any of these can be null when unset.
        /// </summary>
        public int? RebatePLU { get; set; }
        public int? MC_SubCommodity { get; set; }
        public int? MC_Commodity { get; set; }
        public int? MC_Category { get; set; }
        public int? MC_Department { get; set; }
    }
}
