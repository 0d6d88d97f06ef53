/*
 * Runs the sync service for its whole lifetime. It migrates the local database, starts the update
 * checks, creates one DI scope per tenant and runs every tenant's sync loop in parallel until the
 * service stops or a restart is flagged. The _needsRestart flag is shared by the background update
 * loop, the tenant loops and the console viewer, and each of them checks it to decide whether to
 * stop. Tenants are set up and synced only if migration succeeded, but the update check always
 * starts. When everything has ended, a flagged restart is handed to SelfUpdater.RunUpdateProcess.
 */
using Cloud.Sync.Core;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Service.Logging;
using Cloud.Sync.Service.Updates;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Serilog;

namespace Cloud.Sync.Service;

public class HostedSyncService : BackgroundService
{
    private readonly IServiceProvider _serviceProvider;
    private readonly SelfUpdater _selfUpdater;
    private readonly IOptions<SyncOptions> _syncOptions;

    private readonly ILogger logger;

    /// <summary>
    /// Holds one scope for each tenant whose SyncService.Setup succeeded. The scopes stay open so
    /// the sync loops and the console resolve the same SyncService and Tenant instances from them.
    /// </summary>
    private readonly List<IServiceScope> _tenantScopes;

    private CancellationToken _stoppingToken;
    private bool _needsRestart;

    public HostedSyncService(IServiceProvider serviceProvider,
                             SelfUpdater selfUpdater,
                             IOptions<SyncOptions> syncOptions)
    {
        _serviceProvider = serviceProvider;
        _selfUpdater = selfUpdater;
        _syncOptions = syncOptions;

        logger = Log.ForContext<HostedSyncService>();

        _tenantScopes = [];

        _needsRestart = false;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Kept in a field so StartCheckingForUpdates and SyncTenants, which take no token
        // parameter, can see cancellation.
        _stoppingToken = stoppingToken;
        try
        {
            var migrated = await SetupDatabase();

            // Only the first check is awaited here and the later ones run in the background. If
            // this first check already sets _needsRestart, the tenant loops end without syncing
            // and the console viewer returns at once.
            await StartCheckingForUpdates();
            if (migrated)
            {
                ServiceLogger.Startup(_syncOptions.Value?.TenantOptions);

                await SetupTenants();
                var syncTask = SyncTenants();

                // In an interactive console the viewer blocks this thread on user input while
                // syncTask keeps running. ExecuteAsync goes on only after the user exits the
                // viewer.
                if (Environment.UserInteractive)
                    LiveConsole.ChooseViewTenant(_tenantScopes, () => _needsRestart);
                else
                    await syncTask;
            }
        }
        catch (Exception ex)
        {
            ServiceLogger.TopLevelError(ex, _syncOptions.Value?.TenantOptions);
        }

        // This is reached after normal completion and after a caught error alike, so a staged
        // update or new settings still cause a restart.
        if (_needsRestart)
        {
            ServiceLogger.UpdateRestart(_syncOptions.Value?.TenantOptions);
            _selfUpdater.RunUpdateProcess();
        }
    }

    /// <summary>
    /// Return true if migration was run
    /// </summary>
    private async Task<bool> SetupDatabase()
    {
        try
        {
            using var context = new SyncContext();
            await context.Database.MigrateAsync();
            return true;
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error while migrating SwiftCSS database");
            return false;
        }
    }

    private async Task SetupTenants()
    {
        // Each pass creates a fresh scope and resolves a SyncService from it. A scope whose Setup
        // throws is disposed and left out, so _tenantScopes can end up with fewer entries than
        // ValidTenantCount, or with none.
        for (int i = 0; i < ConfigurationExtensions.ValidTenantCount; i++)
        {
            var tenantScope = _serviceProvider.CreateScope();

            try
            {
                var syncService = tenantScope.ServiceProvider.GetRequiredService<SyncService>();
                await syncService.Setup();

                _tenantScopes.Add(tenantScope);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error setting up Tenant");
                tenantScope.Dispose();
            }
        }

        ServiceLogger.PostSetup(_tenantScopes);
    }

    private async Task SyncTenants()
    {
        var options = new ParallelOptions()
        {
            CancellationToken = _stoppingToken,
            // Each tenant's loop runs until the service stops, so every tenant needs its own slot.
            MaxDegreeOfParallelism = Math.Max(1, _tenantScopes.Count),
        };

        await Parallel.ForEachAsync(_tenantScopes, options, async (tenantScope, stoppingToken) =>
        {
            // Counts this tenant's passes only, starting at 0, and is handed to Sync on each pass.
            long iteration = 0;
            var syncService = tenantScope.ServiceProvider.GetRequiredService<SyncService>();
            // The flag and the token are read only between passes, so a Sync call that is already
            // running always finishes first.
            while (!_needsRestart && !stoppingToken.IsCancellationRequested)
            {
                await syncService.Sync(iteration);

                // The 3-second pause ignores cancellation, so a stop is noticed up to 3 seconds
                // after the current Sync returns.
                await Task.Delay(3000, CancellationToken.None);
                iteration++;
            }
        });
    }

    /// <summary>
    /// After the awaited first check, a loop started without being awaited checks every 100 seconds
    /// until a restart is needed or the service stops. Cancellation during the delay throws inside
    /// that task, which ends the loop.
    /// </summary>
    private async Task StartCheckingForUpdates()
    {
        _needsRestart = await _selfUpdater.CheckForUpdates(_stoppingToken);

        _ = Task.Run(async () =>
        {
            while (!_needsRestart && !_stoppingToken.IsCancellationRequested)
            {
                await Task.Delay(TimeSpan.FromSeconds(100), _stoppingToken);
                _needsRestart = await _selfUpdater.CheckForUpdates(_stoppingToken);
            }
        }, _stoppingToken);
    }
}
