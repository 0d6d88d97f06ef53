/*
 * Names one category within a menu, keyed by Id, with an int Priority alongside.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventMenuCategoryTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int MenuId { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
    }
}
