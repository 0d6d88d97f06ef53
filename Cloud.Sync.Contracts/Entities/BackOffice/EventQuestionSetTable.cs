/*
 * Holds a question set's name keyed by an int Id, with nothing else.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;


namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventQuestionSetTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
