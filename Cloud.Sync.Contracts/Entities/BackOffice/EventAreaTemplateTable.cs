/*
 * Links an area to an event type and location, keyed by Id. MemberNumber is nullable, so a row may
 * name no member.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventAreaTemplateTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int AreaId { get; set; }
        public int EventTypeId { get; set; }
        public int? MemberNumber { get; set; }
        public short LocationNumber { get; set; }
    }
}
