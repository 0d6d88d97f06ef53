/*
 * Builds and runs the host as a Windows service, sending logs through Serilog and binding sync
 * options from configuration. It registers the hosted sync service and its helpers, with scoped
 * services sharing one tenant per scope and singletons shared across all scopes.
 */
using Cloud.Sync.Core.Model;
using Cloud.Sync.Service;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;

internal class Program
{
    private static void Main(string[] args)
    {
        var builder = Host.CreateDefaultBuilder(args)
            .UseWindowsService(options => options.ServiceName = ConfigurationExtensions.ServiceName)
            .UseSerilog((hostBuilderContext, loggerConfiguration) => loggerConfiguration.Configure(),
                preserveStaticLogger: false, writeToProviders: false)
            .ConfigureServices((hostBuilderContext, services) =>
            {
                // The tenant delegate runs only when the options are first resolved, while the
                // Dapper mapping is applied here at registration.
                services.AddOptions<SyncOptions>()
                    .Bind(hostBuilderContext.Configuration)
                    .ConfigureTenantSettings()
                    .ConfigureDapper();

                // Scoped services created in the same scope share the single tenant dequeued for
                // that scope.
                services.AddHostedService<HostedSyncService>()
                    .AddTenantSettings()
                    .AddScoped<Cloud.Sync.Core.Service.SyncService>()
                    .AddScoped<Cloud.Sync.Core.Service.Tenant>()
                    .AddScoped<Cloud.Sync.Core.Service.MessageService>()
                    .AddScoped<Cloud.Sync.Core.Service.EJ.EJQueryService>()
                    .AddSingleton<Cloud.Sync.Core.Service.CloudStateService>()
                    .AddSingleton<Cloud.Sync.Service.Updates.SelfUpdater>()
                    .AddScopedBackOfficeEntities()
                    .AddScopedTableTrackingEntities()
                    .AddMemoryCache();
            })
            .Build();

        builder.Run();
    }
}
