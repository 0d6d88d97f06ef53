/*
 * Names a group of time periods. TimePeriods rows carry a matching PeriodGroupID.
 */
using Cloud.Sync.Contracts.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace Cloud.Sync.Contracts.Entities.BackOffice
{
    public class TimePeriodGroups : ICloudEntity
    {
        [Key]
        public int PeriodGroupID { get; set; }
        public string PeriodGroupName { get; set; }
    }
}
