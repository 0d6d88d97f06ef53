/*
 * Stores one named setting value as text for a given KvsId.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.TableTracking
{
    public class KitchenSettings : ICloudEntity
    {
        /// <summary>
        /// KvsId and SettingName together form the key, so each setting name occurs at most once
        /// per KvsId.
        /// </summary>
        [Key]
        public short KvsId { get; set; }
        [Key]
        public string SettingName { get; set; }
        public string SettingValue { get; set; }

    }
}
