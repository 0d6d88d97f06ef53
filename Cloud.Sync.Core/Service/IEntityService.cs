/*
 * Contract for a per-table sync worker: it exposes the table's sync versions, rate and state, its
 * dependency links, and async Setup, Onboard and Sync steps that each report success as a bool.
 */
using System.Data.Common;

namespace Cloud.Sync.Core.Service;

public interface IEntityService
{
    public int Id { get; set; }
    
    public string TableName { get; }

    public bool IsChangeTracking { get; set; }

    public long? SyncVersion { get; set; }
    
    public long? StagedSyncVersion { get; set; }
    
    public int SyncRate { get; set; }

    public string SyncState { get; set; }

    public bool AlwaysCheckSync { get; }

    public IEnumerable<IEntityService> DependsOn { get; set; }
    public IEnumerable<IEntityService> Dependencies { get; set; }

    public Task<bool> Setup(bool isChangeTracking);
    
    public Task<bool> Onboard(long newSyncVersion);

    public Task<bool> Sync(long newSyncVersion);
}
