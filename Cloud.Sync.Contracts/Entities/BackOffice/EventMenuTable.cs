/*
 * Holds a menu's name, type, display titles, notes and style as strings, keyed by Id. Inactive
 * defaults to false, so a new instance does not read as inactive unless it is set.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;
using System;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class EventMenuTable : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string DisplayTitle { get; set; }
        public string DisplaySubtitle { get; set; }
        public string HeaderNotes { get; set; }
        public string FooterNotes { get; set; }
        public bool Inactive { get; set; }
        public string DisplayStyle { get; set; }
    }
}
