/*
 * Tenant row, unique by customer number and name together, owning its SyncTable rows and carrying
 * an optional historical data cutoff and a type string.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cloud.Sync.Core.Data;

public class SyncTenant
{
    public int Id { get; set; }

    [Required]
    public required string CustomerNumber { get; set; }

    [Required]
    public string Name { get; set; } = string.Empty;

    public DateTime? HistoricalDataCutoff { get; set; }

    [Required]
    public string Type { get; set; } = string.Empty;

    public List<SyncTable> Tables { get; set; } = new();
}
