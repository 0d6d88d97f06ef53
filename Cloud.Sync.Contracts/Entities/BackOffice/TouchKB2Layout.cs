/*
 * Links a keyboard to a layout. Both IDs carry [Key], so the pair identifies a row.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TouchKB2Layout : ICloudEntity
    {
        [Key]
        public int KeyboardID { get; set; }
        [Key]
        public int LayoutID { get; set; }
    }
}
