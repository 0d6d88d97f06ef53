/*
 * Checks that need neither the broker nor SQL Server. They cover the migration of the local SQLite
 * state database and the kept service id, how tenant settings are deduplicated and given the
 * shared broker settings, the round trip of the encryption helper, and the sync rate chosen per
 * tenant type. Every test calls the library types directly in-process.
 */
using Cloud.Sync.Core;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Service;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Cloud.Sync.Tests;

public class BuildTests
{
    [Fact]
    public async Task Migration_creates_the_snapshot_tables_and_the_service_id_is_kept()
    {
        // The context is disposed before the raw connection opens, so the query below reads the
        // schema the migration left in the file at SyncContext.DbPath.
        await using (var context = new SyncContext())
            await context.Database.MigrateAsync();

        await using var connection = new SqliteConnection($"Data Source={SyncContext.DbPath}");
        await connection.OpenAsync();
        var command = connection.CreateCommand();
        // Lists user tables only: SQLite's own sqlite_ tables and EF's migrations history table
        // are filtered out, and ORDER BY name keeps the comparison below independent of creation
        // order.
        command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name NOT LIKE '__EF%' ORDER BY name";
        var tables = new List<string>();
        await using (var reader = await command.ExecuteReaderAsync())
            while (await reader.ReadAsync()) tables.Add(reader.GetString(0));

        Assert.Equal(["Config", "Stagings", "SyncEntities", "Tables", "Tenants"], tables);
        // Reading ServiceId twice must give the same non-empty Guid, so the id is created once and
        // kept rather than made anew on each read.
        var first = Config.ServiceId;
        Assert.NotEqual(Guid.Empty, first);
        Assert.Equal(first, Config.ServiceId);
    }

    [Fact]
    public void ConfigureTenantSettings_drops_duplicates_and_shares_the_broker_settings()
    {
        var shared = new RabbitMQSettings { HostName = "shared" };
        var own = new RabbitMQSettings { HostName = "own" };
        var services = new ServiceCollection();
        services.AddOptions<SyncOptions>()
            .Configure(so =>
            {
                so.RabbitMQOptions = shared;
                so.TenantOptions = new TenantOptions
                {
                    Tenants =
                    [
                        new TenantSettings { CustomerNumber = 7, Name = "A" },
                        new TenantSettings { CustomerNumber = 7, Name = "A" },
                        new TenantSettings { CustomerNumber = 7, Name = "B", RabbitMQSettings = own },
                    ]
                };
            })
            .ConfigureTenantSettings();
        // Both registrations are needed before the provider is built: the options step
        // deduplicates and fills the tenants, and AddTenantSettings supplies the TenantSettings
        // resolved from each new scope below.
        services.AddTenantSettings();
        using var provider = services.BuildServiceProvider();

        // Resolving the options value runs the configure steps; ValidTenantCount is read only
        // after this.
        _ = provider.GetRequiredService<IOptions<SyncOptions>>().Value;

        // The two identical A entries (same customer number and name) count once, while B keeps
        // its place although its customer number is the same, giving 2.
        Assert.Equal(2, ConfigurationExtensions.ValidTenantCount);
        // Each new scope resolves the next valid tenant in order, so the first scope gets A and
        // the second gets B.
        var tenants = Enumerable.Range(0, 2).Select(_ => provider.CreateScope().ServiceProvider.GetRequiredService<TenantSettings>()).ToList();
        Assert.Equal(["A", "B"], tenants.Select(t => t.Name));
        // A tenant without RabbitMQSettings of its own gets the very same shared instance
        // (Assert.Same, not mere equality), while B keeps its own.
        Assert.Same(shared, tenants[0].RabbitMQSettings);
        Assert.Same(own, tenants[1].RabbitMQSettings);
    }

    [Fact]
    public void Encrypted_value_is_read_back()
    {
        // The ciphertext must differ from the input and decrypt back to it with the same key.
        var encrypted = EncryptionService.Encrypt("Server=127.0.0.1;User ID=sa", Secrets.EncryptionKey);

        Assert.NotEqual("Server=127.0.0.1;User ID=sa", encrypted);
        Assert.Equal("Server=127.0.0.1;User ID=sa", EncryptionService.Decrypt(encrypted, Secrets.EncryptionKey));
        // A value may end in '=', as a base64 password does.
        var endsInEquals = EncryptionService.Encrypt("Server=127.0.0.1;Password=c2E=", Secrets.EncryptionKey);
        Assert.Equal("Server=127.0.0.1;Password=c2E=", EncryptionService.Decrypt(endsInEquals, Secrets.EncryptionKey));
    }

    [Fact]
    public void SyncRate_follows_the_tenant_type()
    {
        // The rate depends on both tenant type and table: BackOffice gives EJTable 3 and Sizes 20,
        // TableTracking gives TouchTables 3 and TLDImages 20, and a type that is not known gives 1
        // even for EJTable.
        Assert.Equal(3, Defaults.SyncRate(TenantType.BackOffice, "EJTable"));
        Assert.Equal(20, Defaults.SyncRate(TenantType.BackOffice, "Sizes"));
        Assert.Equal(3, Defaults.SyncRate(TenantType.TableTracking, "TouchTables"));
        Assert.Equal(20, Defaults.SyncRate(TenantType.TableTracking, "TLDImages"));
        Assert.Equal(1, Defaults.SyncRate("Other", "EJTable"));
    }
}
