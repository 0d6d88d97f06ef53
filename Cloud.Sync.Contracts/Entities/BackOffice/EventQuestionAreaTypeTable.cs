/*
 * Pairs a question with an area type, keyed by its own Id rather than by the pair.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventQuestionAreaTypeTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }	
        public int QuestionId { get; set; }	
        public int AreaTypeId  { get; set; }	
    }
}
