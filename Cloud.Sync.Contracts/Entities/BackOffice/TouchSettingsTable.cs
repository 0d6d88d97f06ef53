/*
 * A touch setting for one location, keyed by Location_Number together with SettingName. The same
 * setting name can therefore hold a different value at each location.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TouchSettingsTable : ICloudEntity
    {
        [Key]
        public int Location_Number { get; set; }
        [Key]
        public string SettingName { get; set; }
        public string SettingValue { get; set; }
        public string SettingGroup { get; set; }
        public DateTime SettingChangeDate { get; set; }
        public short SettingType { get; set; }
    }
}
