/*
 * Stores settings as name-value pairs. Each SettingName key maps to a value string and an extended
 * value string.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class SettingsTable : ICloudEntity
    {
        [Key]
        public string SettingName { get; set; }
        public string SettingValue { get; set; }
        public string ExtendedValue { get; set; }
    }
}
