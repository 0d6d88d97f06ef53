/*
 * Holds one tenant's settings and the sync database records tied to it. The constructor decrypts
 * the connection string. Setup then finds or creates the tenant row to obtain Id, which
 * CreateSyncTable and GetHistoricalCutoff rely on, and reads the reference number and region from
 * the tenant database. The class also enriches log events with tenant properties.
 */
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Repository;
using Cloud.Sync.Core.Data;
using Microsoft.EntityFrameworkCore;
using Serilog.Core;
using Serilog.Events;
using System.Runtime.InteropServices;

namespace Cloud.Sync.Core.Service
{
    public class Tenant : ILogEventEnricher
    {
        TenantSettings _settings;
        public Tenant(TenantSettings settings)
        {
            _settings = settings;
            ConnectionString = EncryptionService.Decrypt(_settings.ConnectionString, Secrets.EncryptionKey);
            DatabaseReference = string.Empty;
        }
        public int Id { get; set; }
        public string Name => _settings.Name;
        public string Type => _settings.Type;
        public string CustomerNumber => _settings.CustomerNumber.ToString();
        public string ConnectionString { get; }
        public string DatabaseReference { get; set; }
        public string Identity => _settings.Identity;
        public string SigningKey => _settings.SigningKey;
        public int Region { get; private set; }
        public RabbitMQSettings RabbitMQSettings => _settings.RabbitMQSettings;

        public async Task Setup()
        {
            Id = await CreateSyncTenant();
            DatabaseReference = await TenantRepository.GetDatabaseReferenceNumber(ConnectionString);
            await TenantRepository.UpdateAppVersion(ConnectionString, Type);
            (Region, var version) = await TenantRepository.GetRegionAndVersion(ConnectionString, Type);
        }

        public async Task<int> CreateSyncTenant()
        {
            using var syncContext = new SyncContext();

            // The tenant row is matched on customer number, name and type together, so changing
            // any of them creates a new row with a new Id.
            var syncTenant = await syncContext.Tenants.FirstOrDefaultAsync(t =>
                t.CustomerNumber == this.CustomerNumber && t.Name == this.Name && t.Type == this.Type);

            if (syncTenant == null)
            {
                syncTenant = new SyncTenant { CustomerNumber = this.CustomerNumber, Name = this.Name, Type = this.Type };
                syncContext.Tenants.Add(syncTenant);
                await syncContext.SaveChangesAsync();
            }

            return syncTenant.Id;
        }

        public async Task<SyncTable> CreateSyncTable(string tableName)
        {
            using var syncContext = new SyncContext();
            var syncTable = await syncContext.Tables.FirstOrDefaultAsync(t => t.TenantId == Id && t.Name == tableName);
            if (syncTable == null)
            {
                // The field was SyncEntity before and we are moving to synctable need to preseve this
                var oldSyncEntity = await syncContext.SyncEntities
                    .FirstOrDefaultAsync(e => e.Tenant == this.Name && e.Name == tableName);


                // A new row inherits the sync version from a matching legacy SyncEntities row,
                // which is removed in the same save, so sync progress carries over. Without such a
                // row, the version stays null and the table has to onboard.
                syncTable = new SyncTable
                {
                    TenantId = Id,
                    Name = tableName,
                    SyncVersion = oldSyncEntity?.SyncVersion,
                    SyncState = SyncState.Syncing,
                    SyncRate = Defaults.SyncRate(Type, tableName),
                };
                if (oldSyncEntity != null)
                {
                    syncContext.SyncEntities.Remove(oldSyncEntity);
                }
                syncContext.Tables.Add(syncTable);
                await syncContext.SaveChangesAsync();
            }
            // The rate is recomputed from Defaults on every call, so the returned object carries
            // the current default rate even for an existing row. This assignment is not saved
            // here.
            syncTable.SyncRate = Defaults.SyncRate(Type, tableName);
            return syncTable;
        }

        public async Task<DateTime> GetHistoricalCutoff()
        {
            using var syncContext = new SyncContext();
            var syncTenant = await syncContext.Tenants.FindAsync(Id);

            // The first call fixes the cutoff at seven days before the current local time and
            // stores it, so later calls return the same moment. Id must already have been set by
            // Setup for FindAsync to find the row.
            if (syncTenant.HistoricalDataCutoff == null)
            {
                syncTenant.HistoricalDataCutoff = DateTime.Now.AddDays(-7);
                await syncContext.SaveChangesAsync();
            }
            return syncTenant.HistoricalDataCutoff.Value;
        }

        List<LogEventProperty>? _logProperties;
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            // The properties are built on the first logged event and then reused, so later changes
            // to DatabaseReference or the other values do not reach the logs. AddPropertyIfAbsent
            // keeps any property the event already carries.
            _logProperties ??=
            [
                propertyFactory.CreateProperty("CustomerNumber", double.Parse(CustomerNumber)),
                propertyFactory.CreateProperty("DBType", Type),
                propertyFactory.CreateProperty("Tenant", Name),
                propertyFactory.CreateProperty("TrackingCode", DatabaseReference),
            ];
            foreach (var property in CollectionsMarshal.AsSpan(_logProperties))
                logEvent.AddPropertyIfAbsent(property);
        }


    }
}
