/*
 * Holds a TotalTime for one terminal, reset number and clerk, keyed by an int ID. The type does
 * not fix TotalTime's unit.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;


namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class DrawerOpenTimesTable : ICloudEntity
    {
        [Key]
        public int ID { get; set; }

        public int TerminalID { get; set; }

        public int ResetNumber { get; set; }

        public int ClerkNumber { get; set; }

        public int TotalTime { get; set; }
    }
}
