/*
 * Per-tenant table row tracking committed and staged sync versions, sync rate, state and last sync
 * time, with staging rows as children.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cloud.Sync.Core.Data;

public class SyncTable
{
    public int Id { get; set; }

    [Required]
    public string Name { get; set; } = string.Empty;

    public int TenantId { get; set; }

    public long? SyncVersion { get; set; }
    
    public long? StagedSyncVersion { get; set; }
    
    public int SyncRate { get; set; }

    /// <summary>
    /// New rows start as Syncing unless set.
    /// </summary>
    [Required]
    public string SyncState { get; set; } = Core.SyncState.Syncing;

    public DateTime? LastSync { get; set; }

    public SyncTenant? Tenant { get; set; }

    public List<SyncStaging> Stagings { get; set; } = new();
}
