/*
 * Holds the latest cloud-reported state per tenant and applies it once to that tenant's tables.
 * Set replaces the whole map. Update removes the tenant's entry and copies each table's sync state
 * onto both its entity service and its stored SyncTable row. For tables marked for re-onboarding,
 * it clears sync versions down the dependency chain before saving.
 */
using System.Collections.Concurrent;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Model;
using Microsoft.EntityFrameworkCore;
using Serilog;

namespace Cloud.Sync.Core.Service;

public class CloudStateService
{
    public void Set(List<TenantCloudState> newCloudStates)
    {
        // Replaces rather than merges, so tenants missing from the new list lose any pending
        // state; a later duplicate key overwrites an earlier one.
        CloudStates.Clear();

        foreach (var cloudState in newCloudStates)
        {
            var key = (cloudState.CustomerNumber, cloudState.TenantName, cloudState.TenantType); 
            CloudStates[key] = cloudState;
        }
    }

    public async Task Update(Tenant tenant, IEnumerable<IEntityService> entities)
    {
        // CustomerNumber is parsed to double to match the key built in Set; the parse runs outside
        // the try, so a non-numeric number throws to the caller.
        var key = (double.Parse(tenant.CustomerNumber), tenant.Name, tenant.Type); 
        // Removing the entry means each stored state is applied at most once; tenants without an
        // entry return immediately.
        if (!CloudStates.TryRemove(key, out var cloudState)) return;

        using var syncContext = new SyncContext();
        
        try
        {
            var syncTenant = syncContext.Tenants
                .Include(t => t.Tables)
                .FirstOrDefault(t => t.Id == tenant.Id);

            if (syncTenant != null)
            {
                var syncTableByName = syncTenant.Tables.ToDictionary(s => s.Name, s => s);
                var entityByName = entities.ToDictionary(e => e.TableName, e => e);

                foreach (var tsc in cloudState.TableCloudStates)
                {
                    SetSyncState(tsc.TableName, tsc.SyncState, entityByName, syncTableByName);
                    if (tsc.OnboardState == OnboardState.Reonboard) SetOnboardPlusDependencies(tsc.TableName, entityByName, syncTableByName);
                }
            }
        }
        catch (Exception ex)
        {
            Log.ForContext<CloudStateService>().ForContext(tenant).Error(ex, "Error updating cloud states");
        }
        finally
        {
            // Runs even after a logged exception, so row changes tracked before the failure are
            // still saved.
            await syncContext.SaveChangesAsync();
        }
    }

    private static void SetSyncState(string syncTableName, string cloudSyncState, Dictionary<string, IEntityService> entityDict, Dictionary<string, SyncTable> syncTables)
    {
        if (entityDict.TryGetValue(syncTableName, out var entity) && syncTables.TryGetValue(syncTableName, out var syncTable)
            && !string.IsNullOrWhiteSpace(cloudSyncState))
        {
            entity.SyncState = cloudSyncState;
            syncTable.SyncState = cloudSyncState;
        }
    }

    /// <summary>
    /// Nulling both versions makes the next Onboard restage from scratch. The recursion repeats
    /// this for every table in Dependencies and stops at names with no entity service; a missing
    /// SyncTable only skips the row update.
    /// </summary>
    private static void SetOnboardPlusDependencies(string syncTableName, Dictionary<string, IEntityService> entityDict, Dictionary<string, SyncTable> syncTables)
    {
        if (entityDict.TryGetValue(syncTableName, out var entity))
        {
            entity.SyncVersion = null;
            entity.StagedSyncVersion = null;
            
            if (syncTables.TryGetValue(syncTableName, out var syncTable))
            {
                syncTable.SyncVersion = null;
                syncTable.StagedSyncVersion = null;
            }

            foreach (var dependency in entity.Dependencies)
                SetOnboardPlusDependencies(dependency.TableName, entityDict, syncTables);
        }
    }

    public ConcurrentDictionary<(double, string, string), TenantCloudState> CloudStates { get; set; } = [];
}
