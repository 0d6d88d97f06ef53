/*
 * Moves one table's rows from a tenant database to the message service in two phases. Setup
 * enables change tracking, loads the stored versions and sizes the read and publish chunks.
 * Onboard or Sync then stage gzip JSON payloads as SyncStaging rows and publish them batch by
 * batch, deleting each confirmed row. StagedSyncVersion marks staged but unpublished data and
 * becomes SyncVersion only after every staging row is published, so an interrupted run resumes by
 * publishing rather than re-reading.
 */
using Cloud.Sync.Contracts.Interfaces;
using Cloud.Sync.Contracts.Payloads;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Repository;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Serilog;
using System.IO.Compression;
using System.Text.Json;

namespace Cloud.Sync.Core.Service;

public class EntityService<TEntity> : IEntityService
    where TEntity : ICloudEntity
{
    protected Tenant Tenant { get; }
    public int Id { get; set; }
    public string TableName { get; }
    public bool IsChangeTracking { get; set; }
    public long? SyncVersion { get; set; }
    public long? StagedSyncVersion { get; set; }
    public int SyncRate { get; set; }
    public string SyncState { get; set; }
    public virtual bool AlwaysCheckSync { get; }
    public DateTime LastSync { get; set; }
    public IEnumerable<IEntityService> DependsOn { get; set; }
    public IEnumerable<IEntityService> Dependencies { get; set; }
    protected string ChangesProcedureName => "usp_sync_" + TableName;
    public ILogger logger = Log.ForContext(typeof(TEntity));
    public virtual Task<string> WhereClause => Task.FromResult(string.Empty);
    protected long AverageRowSize { get; set; }
    protected virtual int DefaultChunkSize { get; } = 1000;
    protected int ChunkSize { get; set; }
    protected int PublishSize { get; set; }

    public EntityService(Tenant tenant, MessageService messageService)
    {
        Tenant = tenant;
        TableName = typeof(TEntity).Name;
        this.messageService = messageService;
    }

    public async Task<bool> Setup(bool isChangeTracking)
    {
        try
        {
            await SetupChangeTracking(isChangeTracking);
            
            var syncTable = await Tenant.CreateSyncTable(TableName);
            Id = syncTable.Id;
            SyncVersion = syncTable.SyncVersion;
            StagedSyncVersion = syncTable.StagedSyncVersion;
            SyncRate = syncTable.SyncRate;
            SyncState = syncTable.SyncState;
            // A table with no recorded sync starts from one day before now.
            LastSync = syncTable.LastSync ?? DateTime.Now.AddDays(-1);

            var calculatedRowSize = await EntityRepository.AverageRowSize(Tenant.ConnectionString, TableName);
            // Flooring at 1000 bytes keeps the divisors below from reaching zero.
            AverageRowSize = Math.Max(1000, calculatedRowSize);
            // Rows per reader chunk target about 100 MB: a 250,000-byte average gives 400 rows,
            // while 2,000 bytes gives 50,000, capped to DefaultChunkSize (1000 unless overridden);
            // the lower bound is 1.
            ChunkSize = Math.Min(DefaultChunkSize, Math.Max(1, (int)(100_000_000 / AverageRowSize)));
            // Rows per staging payload target about 2 MB before compression: 20,000-byte rows give
            // 100, and anything at or below 4,000 bytes hits the 500 cap.
            PublishSize = Math.Min(500, Math.Max(1, (int)(2_000_000 / AverageRowSize)));
            
            if (IsChangeTracking)
            {
                await CreateChangesProcedure();
            }

            return true;
        }
        catch (Exception ex)
        {
            logger.Error(ex, Tenant.CustomerNumber + " | Failed to setup " + TableName);
            return false;
        }
    }

    protected virtual async Task SetupChangeTracking(bool isChangeTracking)
    {
        var result = isChangeTracking;
        
        // Enabling is attempted only when the caller reports tracking off; the repository's result
        // then decides IsChangeTracking.
        if (!result)
            result = await ChangeTrackingRepository.EnableTableChangeTracking(Tenant.ConnectionString, TableName, logger);

        IsChangeTracking = result;
    }

    protected virtual async Task CreateChangesProcedure()
    {
        await EntityRepository.CreateChangesProcedure(Tenant.ConnectionString, TableName, ChangesProcedureName, await WhereClause);
    }

    public async Task<bool> Onboard(long newSyncVersion)
    {
        try
        {
            // A non-null StagedSyncVersion means an earlier onboard staged rows that were not all
            // published, so reading is skipped and only the remaining rows are sent.
            if (StagedSyncVersion == null)
            {
                var dataReader = EntityRepository.GetOnboardReader<TEntity>(Tenant.ConnectionString, await WhereClause, ChunkSize);
                await StageData(DataType.Onboard, newSyncVersion, dataReader);    
            }

            return await PublishData(DataType.Onboard);
        }
        catch (Exception ex)
        {
            logger.Error(ex, Tenant.CustomerNumber + " | Failed to onboard " + TableName);
            return false;
        }
    }

    public async Task<bool> Sync(long newSyncVersion)
    {
        try
        {
            // Leftover staged changes are published first; if any stay unconfirmed, no new changes
            // are read, which keeps change versions in order.
            if (StagedSyncVersion != null && !await PublishData(DataType.Changes))
                return false;

            var dataReader = GetChangesReader(newSyncVersion);
            await StageData(DataType.Changes, newSyncVersion, dataReader);
            return await PublishData(DataType.Changes);
        }
        catch (SqlException sqlEx) when (sqlEx.Number == -2)
        {
            logger.Error(sqlEx, Tenant.CustomerNumber + " | Failed to sync " + TableName + " | SQL Timeout retrieving changes (100s)");
            return false;
        }
        catch (Exception ex)
        {
            logger.Error(ex, Tenant.CustomerNumber + " | Failed to sync " + TableName);
            return false;
        }
    }

    protected virtual IAsyncEnumerable<IEnumerable<EntityChange<TEntity>>> GetChangesReader(long newSyncVersion)
    {
        return EntityRepository.GetChangesReader<TEntity>(Tenant.ConnectionString, ChangesProcedureName, SyncVersion ?? 0, newSyncVersion, ChunkSize);
    }

    private async Task StageData(string dataType, long newSyncVersion, IAsyncEnumerable<IEnumerable<EntityChange<TEntity>>> dataReader)
    {
        var syncContext = new SyncContext();
        
        try
        {
            // Clears every staging row of this table, of either data type, so a restage never
            // mixes with older payloads.
            await syncContext.Stagings.Where(s => s.TableId == Id).ExecuteDeleteAsync();
            await syncContext.SaveChangesAsync();

            var batch = 1;
            var page = 1;
            await foreach (var entityChanges in dataReader)
            {
                // Each reader chunk becomes one Batch split into pages of PublishSize, and page
                // numbers run across the whole run: with PublishSize 500, two chunks of 1000 rows
                // give batch 1 pages 1-2 and batch 2 pages 3-4.
                foreach (var publishPage in entityChanges.Chunk(PublishSize))
                {
                    syncContext.Stagings.Add(new SyncStaging
                    {
                        TableId = Id,
                        TableName = TableName,
                        DataType = dataType,
                        Batch = batch,
                        PublishPage = page++,
                        LatestSyncVersion = newSyncVersion,
                        RowCount = publishPage.Length,
                        Payload = BuildPayload(publishPage, newSyncVersion)
                    });   
                }
                
                await syncContext.SaveChangesAsync();
                // Detaching the saved rows stops the tracker from keeping every payload alive for
                // the rest of the run.
                syncContext.ChangeTracker.Clear();

                batch++;
                logger.Debug(Tenant.Id, "{TenantName} | {TableName} | {DataType} | Staged {RowCount} rows", Tenant.Name, TableName, dataType, entityChanges.Count());
                await StagingHookAsync(entityChanges);
            }
            
            // Recording the staged version both in memory and on the SyncTable row lets a later
            // call resume by publishing.
            StagedSyncVersion = newSyncVersion;
            LastSync = DateTime.Now;
            
            var syncTable = syncContext.Tables.Find(Id);
            syncTable!.StagedSyncVersion = newSyncVersion;
            syncTable.LastSync = LastSync;
            await syncContext.SaveChangesAsync();  
        }
        finally
        {
            syncContext.Dispose();
        }
    }

    private async Task<bool> PublishData(string dataType)
    {
        var syncContext = new SyncContext();

        try
        {
            while (true)
            {
                // Each pass takes the lowest remaining batch of this data type; when none remain,
                // the staged version becomes the synced one and the staged marker is cleared.
                var batch = syncContext.Stagings.OrderBy(s => s.Batch).FirstOrDefault(s => s.TableId == Id && s.DataType == dataType)?.Batch;
                if (batch == null)
                {                     
                    SyncVersion = StagedSyncVersion;
                    StagedSyncVersion = null;
                    var syncTable = syncContext.Tables.Find(Id);
                    syncTable!.SyncVersion = SyncVersion;
                    syncTable.StagedSyncVersion = null;
                    await syncContext.SaveChangesAsync();
                    return true;
                }
                
                // WaitingOnboard is set only while batch 1 is being published, which happens only
                // on the first publish of a fresh onboard.
                if (batch == 1 && dataType == DataType.Onboard)
                    await SetSyncState(Core.SyncState.WaitingOnboard);

                // Batches go out lowest first and pages only grow during staging, so the highest
                // remaining page is the run's last page, sent as the total.
                var totalPages = syncContext.Stagings.Where(s => s.TableId == Id && s.DataType == dataType).Max(s => s.PublishPage);
                var stagingChunk = syncContext.Stagings
                    .Where(s => s.TableId == Id && s.DataType == dataType && s.Batch == batch)
                    .ToList();
                
                var results = messageService.Publish(stagingChunk, totalPages, TableName);
                // A staging row counts as sent only if Publish returned a confirmed result
                // carrying its Id.
                var confirmed = stagingChunk.Where(sc => results.Any(r => r.StagingId == sc.Id && r.Confirmed)).ToList();
                if (confirmed.Count > 0)
                {
                    syncContext.Stagings.RemoveRange(confirmed);
                    await syncContext.SaveChangesAsync();
                    logger.Debug(Tenant.Id, "{TenantName} | {TableName} | {DataType} | Published {RowCount} rows", Tenant.Name, TableName, dataType, confirmed.Sum(s => s.RowCount));
                }

                // Unconfirmed rows stay staged and StagedSyncVersion stays set, so the next
                // Onboard or Sync retries them starting from this batch.
                if (confirmed.Count != stagingChunk.Count)
                {
                    logger.Warning($"{TableName} | {dataType} | Failed to publish {stagingChunk.Count - confirmed.Count} rows");
                    return false;
                }
            }
        }
        finally
        {
            syncContext.Dispose();
        }
    }

    private static byte[] BuildPayload(IEnumerable<EntityChange<TEntity>> changes, long newSyncVersion)
    {
        // The change range comes from the first and last change in reader order; a latest of 0, as
        // with an empty page, falls back to newSyncVersion.
        var earliest = changes.FirstOrDefault()?.ChangeVersion ?? 0;
        var latest = changes.LastOrDefault()?.ChangeVersion ?? 0;

        var message = new Payload<TEntity>
        {
            Metadata = new() { EarliestChangeVersion = earliest, LatestChangeVersion = latest > 0 ? latest : newSyncVersion },
            Changes = new List<EntityChange<TEntity>>(changes)
        };
        
        using var ms = new MemoryStream();
        // leaveOpen keeps the MemoryStream readable after the gzip stream is disposed. The inner
        // block must end before ToArray so the writer flushes and the gzip footer is written.
        using (var gzipStream = new GZipStream(ms, CompressionMode.Compress, true))
        using (var writer = new Utf8JsonWriter(gzipStream))
        {
            JsonSerializer.Serialize(writer, message);
        }
        
        return ms.ToArray();
    }

    /// <summary>
    /// Updates the in-memory state and the SyncTable row together, so both report the same state.
    /// </summary>
    private async Task SetSyncState(string syncState)
    {
        var syncContext = new SyncContext();

        try
        {
            var syncTable = syncContext.Tables.Find(Id);
            SyncState = syncState;
            syncTable!.SyncState = syncState;
            await syncContext.SaveChangesAsync();
        }
        finally
        {
            syncContext.Dispose();
        }
    }
    
    /// <summary>
    /// Called after each reader chunk is saved to staging; an exception here ends staging before
    /// StagedSyncVersion is set.
    /// </summary>
    protected virtual Task StagingHookAsync(IEnumerable<EntityChange<TEntity>> entityChanges)
    {
        return Task.CompletedTask;
    }
    
    private MessageService messageService; 
}
