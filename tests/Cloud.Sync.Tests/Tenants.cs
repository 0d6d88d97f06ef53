using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Core.Service.EJ;
using Cloud.Sync.Service;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Cloud.Sync.Tests;

/// <summary>
/// The tenants of the shipped appsettings.json (the stand-in's two databases and the broker),
/// and a tenant scope made the way Program joins the services.
/// </summary>
static class Tenants
{
    private static readonly SyncOptions Settings = new ConfigurationBuilder()
        .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json")).Build().Get<SyncOptions>()!;

    /// <summary>The shipped broker settings.</summary>
    public static RabbitMQSettings Broker => Settings.RabbitMQOptions;

    /// <summary>Service settings with the shipped broker, the given onboarding server and tenants.</summary>
    public static SyncOptions Options(string onboardUrl, params TenantSettings[] tenants) => new()
    {
        UpdateOptions = new UpdateOptions { OnboardURL = onboardUrl },
        TenantOptions = new TenantOptions { Tenants = [.. tenants] },
        RabbitMQOptions = Broker
    };

    /// <summary>A copy of the shipped tenant of that type, under its own customer number.</summary>
    public static TenantSettings Of(string type, double customerNumber)
    {
        var shipped = Settings.TenantOptions.Tenants.First(t => t.Type == type);
        return new TenantSettings
        {
            CustomerNumber = customerNumber, Name = shipped.Name, Type = type, ConnectionString = shipped.ConnectionString,
            Identity = shipped.Identity, SigningKey = shipped.SigningKey, RabbitMQSettings = Broker
        };
    }

    public static IServiceScope Scope(TenantSettings tenant, CloudStateService? cloudStates = null)
    {
        var services = new ServiceCollection()
            .AddScoped(_ => tenant)
            .AddScoped<SyncService>()
            .AddScoped<Tenant>()
            .AddScoped<MessageService>()
            .AddScoped<EJQueryService>()
            .AddSingleton(cloudStates ?? new CloudStateService())
            .AddScopedBackOfficeEntities()
            .AddScopedTableTrackingEntities();
        return services.BuildServiceProvider().CreateScope();
    }
}
