/*
 * Describes one rule keyed by Id, optionally tied to a menu or catalogue through nullable ids.
 * Status, type, subtype, condition match and amount type are free strings, and Amount may be null.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventRuleTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int? MenuId { get; set; }
        public int? CatalogueId { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Subtype { get; set; }
        public string ConditionMatch { get; set; }
        public string AmountType { get; set; }
        public decimal? Amount { get; set; }
    }
}
