/*
 * Stores one answer, keyed by Id, for a SessionAreaId and a QuestionId. The Response fields cover
 * text, date, number, flag and selections. Each is either nullable or a string, so the unused ones
 * stay null.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventAnswerTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public int SessionAreaId { get; set; }
        public int QuestionId { get; set; }
        public string ResponseString { get; set; }
        public DateTime? ResponseDateTime { get; set; }
        public int? ResponseNumeric { get; set; }
        public bool? ResponseBool { get; set; }
        public string ResponseSelections { get; set; }
    }
}
