/*
 * Maps an object name, the string key, to a double Version and a VersionString text form.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class DBTableVersions:ICloudEntity
{
    [Key]
    public string ObjectName { get; set; }
    public double Version { get; set; }
    public string VersionString { get; set; }
}
