/*
 * Writes the service's lifecycle log entries for startup, tenant setup, top-level errors and
 * update restarts. Each entry carries ServiceId as a named property and a destructured Tenants
 * list. Every method catches its own exceptions and logs them instead, so a logging failure never
 * reaches HostedSyncService.
 */
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Service;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace Cloud.Sync.Service.Logging;

/// <summary>
/// Use this to log general information about the service
/// </summary>
public static class ServiceLogger
{
    /// <summary>
    /// Uses HostedSyncService as the source context, so these entries show as coming from the
    /// hosted service.
    /// </summary>
    private static readonly ILogger logger = Log.ForContext<HostedSyncService>();

    public static void Startup(TenantOptions? tenantOptions)
    {
        try
        {
            var tenantConfigs = GetTenantConfigs(tenantOptions);
            // The tenant count is put into the message template by interpolation. The doubled
            // braces come out as {ServiceId}, which stays a named placeholder filled from the
            // second argument.
            logger.ForContext("Tenants", tenantConfigs, true).Information($"Service starting | SID {{ServiceId}} | {tenantConfigs.Count()} Tenant(s)", Core.Config.ServiceId);
            Console.WriteLine();
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error logging startup message");
        }
    }

    public static void TopLevelError(Exception ex, TenantOptions? tenantOptions)
    {
        try
        {
            var tenantConfigs = GetTenantConfigs(tenantOptions);
            logger.ForContext("Tenants", tenantConfigs, true).Error(ex, "Service errored | SID {ServiceId}", Core.Config.ServiceId);
            Console.WriteLine();
        }
        catch (Exception e)
        {
            logger.Error(e, "Error logging top level error message");
        }
    }

    public static void PostSetup(List<IServiceScope> tenantScopes)
    {
        try
        {
            // Reads the tenants from the scopes that set up successfully, not from configuration,
            // so this count can be lower than the one logged at startup.
            var tenantConfigs = tenantScopes.Select(ts =>
            {
                var tenant = ts.ServiceProvider.GetRequiredService<Tenant>();
                // double.Parse throws on a non-numeric CustomerNumber. The catch below then logs
                // that error in place of the setup message.
                return new { CustomerNumber = double.Parse(tenant.CustomerNumber), Type = tenant.Type, Name = tenant.Name };
            });

            logger.ForContext("Tenants", tenantConfigs, true).Information($"Tenant setup complete | SID {{ServiceId}} | {tenantConfigs.Count()} Tenant(s)", Core.Config.ServiceId);
            Console.WriteLine();
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error logging post setup message");
        }
    }
    
    public static void UpdateRestart(TenantOptions? tenantOptions)
    {
        try
        {
            var tenantConfigs = GetTenantConfigs(tenantOptions);
            logger.ForContext("Tenants", tenantConfigs, true).Information($"Service restarting for update | SID {{ServiceId}} | {tenantConfigs.Count()} Tenant(s)", Core.Config.ServiceId);
            Console.WriteLine();
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error logging update restart message");
        }
    }

    private static IEnumerable<object> GetTenantConfigs(TenantOptions? tenantOptions)
    {
        // A null tenantOptions gives an empty sequence, so the logged count reads 0.
        return tenantOptions?.Tenants.Select(t => new
        {
            CustomerNumber = t.CustomerNumber,
            t.Type,
            t.Name,
        }) ?? [];
    }

}
