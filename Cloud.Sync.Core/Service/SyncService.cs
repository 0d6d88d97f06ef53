/*
 * Drives change-tracked syncing for one tenant across the entity services registered under the
 * tenant's type. Setup must run first: it prepares the tenant, enables change tracking, wires each
 * entity's DependsOn and Dependencies from foreign keys, and records state. Each Sync call then
 * reads the current tracking version, onboards entities whose referenced tables already have a
 * version, and syncs entities whose referenced tables have reached that version.
 */
using Cloud.Sync.Contracts.Interfaces;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Repository;
using Cloud.Sync.Core.Service.EJ;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Spectre.Console;

namespace Cloud.Sync.Core.Service
{
    public class SyncService
    {
        private Tenant _tenant;
        private CloudStateService _cloudStateService;
        private MessageService _messageService;
        public ILogger logger;

        public SyncService(IServiceProvider serviceProvider, Tenant tenant, CloudStateService cloudStateService, MessageService messageService)
        {
            _tenant = tenant;
            _cloudStateService = cloudStateService;
            _messageService = messageService;
            logger = Log.ForContext<SyncService>()
                .ForContext(_tenant);

            // Service Order is critical here this is in order of foriegn key dependencies but in reverse order for creation dependencies
            Entities = serviceProvider.GetKeyedServices<IEntityService>(_tenant.Type);
        }
        public IEnumerable<IEntityService> Entities { get; set; }

        public async Task Setup()
        {
            await _tenant.Setup();

            logger.Debug("{TenantName} Setting up database change tracking", _tenant.Name);
            await ChangeTrackingRepository.EnableDatabaseChangeTracking(_tenant.ConnectionString, 14);

            logger.Debug("{TenantName} Setting up entity dependencies", _tenant.Name);
            // ToDictionary throws if two services share a TableName. Foreign keys to or from
            // tables without a service are dropped, so every lookup below finds its service.
            var entitiesDict = Entities.ToDictionary(e => e.TableName, e => e);
            var allDependencies = (await ChangeTrackingRepository
                .TableDependencies(_tenant.ConnectionString))
                .Where(d => entitiesDict.ContainsKey(d.DependentTable) && entitiesDict.ContainsKey(d.ReferencedTable));

            // This lookup is keyed by the referencing table and yields the services it references;
            // the next lookup is the reverse. Indexing a lookup with a missing key gives an empty
            // sequence, so entities without foreign keys get empty DependsOn and Dependencies.
            var dependsOns = allDependencies.ToLookup(
                td => entitiesDict[td.DependentTable].TableName,
                td => entitiesDict[td.ReferencedTable]);
            var dependencies = allDependencies.ToLookup(
                td => entitiesDict[td.ReferencedTable].TableName,
                td => entitiesDict[td.DependentTable]);

            var currentlyTracked = await ChangeTrackingRepository.CurrentlyTrackedTables(_tenant.ConnectionString);
            var trackedTables = currentlyTracked.ToHashSet();

            logger.Debug("{TenantName} Setting up entities for syncing ({EntityCount})", _tenant.Name, Entities.Count());

            async Task setup(StatusContext? ctx = null)
            {
                foreach (var entity in Entities)
                {
                    ctx?.Status($"Setting up {entity.TableName} for syncing");
                    var hasChangeTracking = trackedTables.Contains(entity.TableName);
                    await entity.Setup(hasChangeTracking);
                    entity.DependsOn = dependsOns[entity.TableName];
                    entity.Dependencies = dependencies[entity.TableName];
                }
            }

            // An interactive session shows a console status display. Otherwise setup runs with a
            // null context, and the status updates are skipped.
            if (Environment.UserInteractive)
                await AnsiConsole.Status().StartAsync("Entity Setup", setup);
            else
                await setup();

            // Update the state of the tracking
            await _cloudStateService.Update(_tenant, Entities);

            logger.Debug("{TenantName} Setting up messaging for syncing", _tenant.Name, Entities.Count());
            _messageService.Setup();

            logger.Debug("{TenantName} Setup complete", _tenant.Name);
            Console.WriteLine();
        }

        public async Task Sync(long iteration)
        {
            try
            {
                // Always update the sync state first - this service should be the only service to update the state
                await _cloudStateService.Update(_tenant, Entities);

                // Exit early if database is a busy point
                if (await ChangeTrackingRepository.IsDatabaseBeingModified(_tenant.ConnectionString))
                {
                    logger.Debug(_tenant.Id, "{TenantName} Database undergoing uninterruptible operation, will attempt to sync again", _tenant.Name);
                    return;
                }


                // One version is read per pass and used for every entity, so all tables in a pass
                // are compared against the same point.
                var newSyncVersion = await ChangeTrackingRepository.GetCurrentTrackingVersion(_tenant.ConnectionString);

                // Attempt to onboard new change tracked tables
                logger.Debug(_tenant.Id, "{TenantName} Checking for changes up to version {NewSyncVersion}", _tenant.Name, newSyncVersion);
                foreach (var entity in Entities)
                {
                    if (!entity.IsChangeTracking)
                        continue;
                    if (entity.SyncVersion.HasValue)
                        continue;
                    // Onboarding waits until every referenced table has a sync version of its own.
                    if (entity.DependsOn.Any(e => !e.SyncVersion.HasValue))
                        continue;

                    // This can be cancelled at any time and still be left in an incomplete state
                    await entity.Onboard(newSyncVersion);
                }


                foreach (var entity in Entities)
                {
                    if (!entity.IsChangeTracking)
                        continue;
                    if (!entity.SyncVersion.HasValue)
                        continue;
                    // Tables already at the current version are skipped unless AlwaysCheckSync
                    // asks for a check on every pass.
                    if (entity.SyncVersion == newSyncVersion && entity.AlwaysCheckSync == false)
                        continue;
                    // A table syncs only after every table it references has reached
                    // newSyncVersion, so its rows are not sent ahead of the rows they refer to.
                    if (entity.DependsOn.Any(e => e.SyncVersion != newSyncVersion))
                        continue;
                    if (entity.SyncState == SyncState.Stopped)
                        continue;
                    // SyncRate spaces syncs across iterations. With SyncRate 5, iterations 0, 5
                    // and 10 sync, while iteration 11 does not.
                    if (iteration % entity.SyncRate == 0)
                        await entity.Sync(newSyncVersion);
                }

            }
            catch (Exception ex)
            {
                // Any failure ends the whole pass, and the next Sync call starts again from the
                // state update.
                logger.Error(ex, "Could not sync all tables. Will try again.");
            }
        }
    }
}
