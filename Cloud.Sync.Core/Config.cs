/*
 * Reads the service id from the first SyncConfig row, creating and saving a new random Guid when
 * none exists; every ServiceId read repeats this query.
 */
using Cloud.Sync.Core.Data;

namespace Cloud.Sync.Core;

public static class Config
{
    public static Guid ServiceId => CreateId();

    private static Guid CreateId()
    {
        try
        {
            using var syncContext = new SyncContext();
            
            var syncConfig = syncContext.Config.FirstOrDefault();
            if (syncConfig == null)
            {
                syncConfig = new SyncConfig { ServiceId = Guid.NewGuid() };
                syncContext.Config.Add(syncConfig);
                syncContext.SaveChanges();
            }
            
            return syncConfig.ServiceId;
        }
        catch (Exception)
        {
            // Any failure while reading or saving returns Guid.Empty.
            return Guid.Empty;
        }
    }
}
