/*
 * Records the status of one application on one machine: its software version, an integer status
 * code in ServiceStatus1, and the time of its last update.
 */
using Cloud.Sync.Contracts.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class ServiceStatus : ICloudEntity
    {
        [Key]
        public int Id { get; set; }
        public string ApplicationName { get; set; }
        public string MachineName { get; set; }
        public string SoftwareVersion { get; set; }
        public int ServiceStatus1 { get; set; }
        /// <summary>
        /// This is not nullable, so a row where it was never set holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime LastUpdate { get; set; }
    }
}
