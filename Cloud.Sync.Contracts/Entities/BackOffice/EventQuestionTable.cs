/*
 * Describes one question within a set, keyed by Id, with strings for name, phrase, type, response
 * and selections. NumericMinimum and NumericMaximum are nullable, so either bound can be absent.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventQuestionTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int SetId { get; set; }
        public string Name { get; set; }
        public string Phrase { get; set; }
        public string Type { get; set; }
        public string Response { get; set; }
        public bool Optional { get; set; }
        public int Priority { get; set; }
        public string Selections { get; set; }
        public int? NumericMinimum { get; set; }
	    public int? NumericMaximum { get; set; }
    }
}
