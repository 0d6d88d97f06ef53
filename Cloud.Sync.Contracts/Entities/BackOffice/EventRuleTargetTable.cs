/*
 * Names one target of a rule, keyed by Id, with RuleId matching the key name of EventRuleTable.
 * Every catalogue, menu, category, item and linked rule id is nullable, so any of them can be left
 * empty.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventRuleTargetTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int RuleId { get; set; }
        public string Level { get; set; }
        public string Type { get; set; }
        public int? CatalogueId { get; set; }
        public int? MenuId { get; set; }
        public int? MenuCategoryId { get; set; }
        public int? MenuItemId { get; set; }
        public int? LinkedRuleId { get; set; }
    }
}
