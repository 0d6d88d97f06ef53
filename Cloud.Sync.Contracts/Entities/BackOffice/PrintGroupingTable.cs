/*
 * Carries one record keyed by the short PrintGroupNumber. AutoInsert and AutoSort are nullable
 * shorts, while rowguid and PrintGroupChangeDate read Guid.Empty and DateTime.MinValue until set.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class PrintGroupingTable : ICloudEntity
    {
        [Key]
        public short PrintGroupNumber { get; set; }
        public string PrintGroupDescription { get; set; }
        public short? AutoInsert { get; set; }
        public short? AutoSort { get; set; }
        public Guid rowguid { get; set; }
        public short Priority { get; set; }
        public DateTime PrintGroupChangeDate { get; set; }
        public bool AutoCallAway { get; set; }
    }
}
