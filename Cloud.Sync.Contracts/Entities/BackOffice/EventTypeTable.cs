/*
 * Carries one event type row keyed by Id, with a name, a free-text Mappings string and two
 * optional default ids.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventTypeTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Mappings { get; set; }

        /// <summary>
        /// Both defaults are nullable, so a row can have no default catalogue or question set, and
        /// null stays distinct from 0.
        /// </summary>
        public int? DefaultCatalogueId { get; set; }

        public int? DefaultQuestionSetId { get; set; }
    }
}
