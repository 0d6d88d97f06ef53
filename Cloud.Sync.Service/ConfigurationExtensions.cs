/*
 * Reads the configured tenant list once, drops duplicates and fills a shared queue that hands each
 * dependency-injection scope its own tenant, and it sets up logging, a Dapper column mapping and
 * the Windows service name. Tenant settings go through a three-step path: the options delegate
 * fills the queue, `ValidTenantCount` records its size, and each later scope takes the next
 * tenant. The queue must therefore be filled before any scope asks for a tenant.
 */
using System.Security.Principal;
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Core;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Service.Logging;
using Dapper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Serilog;
using Serilog.Events;
using Serilog.Filters;

namespace Cloud.Sync.Service;

public static class ConfigurationExtensions
{
    public static OptionsBuilder<SyncOptions> ConfigureTenantSettings(this OptionsBuilder<SyncOptions> optionsBuilder)
    {
        return optionsBuilder
            .Configure(so =>
            {
                // Two entries count as the same tenant only when both customer number and name
                // match; for A(1), B(2), A(1) only A and B are queued.
                var uniqueTenants = new HashSet<(double customerNumber, string name)>();
                foreach (var tenant in so?.TenantOptions?.Tenants ?? [])
                {
                    //check if tenant is duplicated
                    if (uniqueTenants.Contains((tenant.CustomerNumber, tenant.Name))) continue;

                    // A tenant with no message-broker settings of its own falls back to the global
                    // ones.
                    tenant.RabbitMQSettings ??= so?.RabbitMQOptions;

                    // Widens the shared console padding to fit the longest tenant name seen.
                    ConsoleHelper.NamePadding = Math.Max(ConsoleHelper.NamePadding, tenant.Name.Length);

                    _tenantSettings.Enqueue(tenant);
                    uniqueTenants.Add((tenant.CustomerNumber, tenant.Name));
                }

                // Callers can read this count to know how many scopes can be served before the
                // queue runs out.
                ValidTenantCount = _tenantSettings.Count;
            });
    }

    private static readonly Queue<TenantSettings> _tenantSettings = new();

    public static IServiceCollection AddTenantSettings(this IServiceCollection services)
    {
        // Each scope takes the next queued tenant the first time it asks for one, so scopes get
        // tenants in configuration order. If more scopes ask than tenants were queued, `Dequeue`
        // throws `InvalidOperationException`.
        return services.AddScoped(_ => _tenantSettings.Dequeue());
    }

    public static int ValidTenantCount { get; set; } = 0;

    public static LoggerConfiguration Configure(this LoggerConfiguration loggerConfiguration)
    {
        // The console gets Debug and above. The nested logger takes Information and above, leaves
        // out host lifetime messages and enriches events before they reach the event log and the
        // remote sink.
        return loggerConfiguration
            .Enrich.FromLogContext()
            .MinimumLevel.Debug()
            .WriteTo.Console()
            .WriteTo.Logger(lc => lc
                .Filter.ByExcluding(Matching.FromSource("Microsoft.Hosting.Lifetime"))
                .MinimumLevel.Information()
                .Enrich.With<ServiceIdEnricher>()
                .Enrich.WithMachineName()
                .Enrich.WithEnvironmentUserName()
                .Enrich.WithAssemblyVersion(false)
                .WriteToEventLog()
                .WriteTo.DatadogLogs(
                    apiKey: "<DATADOG_API_KEY>",
                    source: "app",
                    service: "cloud-sync",
                    host: null,
                    [$"env:{DDEnvironment}"],
                    restrictedToMinimumLevel: LogEventLevel.Information
                )
            );
    }

    public static OptionsBuilder<SyncOptions> ConfigureDapper(this OptionsBuilder<SyncOptions> optionsBuilder)
    {
        // In C# a property can't share its class's name, so the `ServiceStatus` column is sent to
        // `ServiceStatus1`. Every other column maps to the property with the same name. This
        // mapping applies as soon as the method is called.
        SqlMapper.SetTypeMap(
            typeof(ServiceStatus),
            new CustomPropertyTypeMap(
                typeof(ServiceStatus),
                (type, columnName) =>
                    type.GetProperty(columnName == "ServiceStatus" ? "ServiceStatus1" : columnName)
            )
        );

        return optionsBuilder;
    }

    public static string ServiceName
    {
        get
        {
            // Takes the name of the folder holding the executable. For example, an executable in a
            // `CloudSyncService_Test` folder selects the test service name.
            var folderName = Path.GetFileName(Path.GetDirectoryName(Environment.ProcessPath));
            return folderName switch
            {
                "CloudSyncService_Alpha" => "AlsaLio_Alpha",
                "CloudSyncService_Test" => "AlsaLio_Test",
                _ => "AlsaLio"
            };
        }
    }

    private static LoggerConfiguration WriteToEventLog(this LoggerConfiguration loggerConfiguration)
    {
        // The event log is only written when running as administrator; without admin rights this
        // sink is skipped.
        return IsCurrentProcessAdmin()
            ? loggerConfiguration.WriteTo.EventLog("ValreDor Cloud Sync", "ValreDor Cloud Sync",
                ".", true, "{Message}{NewLine}{Exception}",
                restrictedToMinimumLevel: LogEventLevel.Information)
            : loggerConfiguration;
    }

    private static bool IsCurrentProcessAdmin()
    {
        try
        {
            using var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        catch (Exception)
        {
            // Any failure, such as `WindowsIdentity` being unavailable off Windows, counts as not
            // admin, so event-log output is skipped instead of stopping startup.
            return false;
        }
    }

    /// <summary>
    /// A debugger always gives "dev". Otherwise the major version picks the tag (for example, 2.x
    /// gives "test"), and any major version other than 1–3 gives "dev".
    /// </summary>
    private static string DDEnvironment => System.Diagnostics.Debugger.IsAttached
        ? "dev"
        : App.GetApplicationVersion().Major switch
        {
            3 => "production",
            2 => "test",
            1 => "alpha",
            _ => "dev"
        };
}
