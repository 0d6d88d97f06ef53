/*
 * Stores one saved report setup per row: the clerk it belongs to, the report name and class, a
 * settings string, and the favourite name and load option.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ReportSettingsTable : ICloudEntity
    {
        [Key]
        public int ID { get; set; }
        public int ClerkID { get; set; }
        public string ReportName { get; set; }
        public string ReportSettings { get; set; }
        /// <summary>
        /// This is a short rather than a bool, so it can hold values other than 0 and 1.
        /// </summary>
        public short PublicViewable { get; set; }
        public string FavouriteName { get; set; }
        public bool LoadAsFavourite { get; set; }
        public string ReportClassName { get; set; }
    }
}
