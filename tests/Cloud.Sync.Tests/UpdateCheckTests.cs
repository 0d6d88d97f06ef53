using System.IO.Compression;
using System.Text.Json;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Service;
using Cloud.Sync.Service.Updates;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using RabbitMQ.Client;

namespace Cloud.Sync.Tests;

/// <summary>The update check against the onboarding stand-in.</summary>
public class UpdateCheckTests
{
    /// <summary>The updater as Program registers it.</summary>
    private static SelfUpdater Updater(SyncOptions options, CloudStateService cloudStates) => new ServiceCollection()
        .AddSingleton(Microsoft.Extensions.Options.Options.Create(options))
        .AddSingleton(cloudStates)
        .AddSingleton<SelfUpdater>()
        .BuildServiceProvider().GetRequiredService<SelfUpdater>();

    [Fact]
    public async Task Cloud_states_from_the_check_stop_a_table_and_reonboard_another_with_its_dependants()
    {
        var settings = Tenants.Of("BackOffice", 4001);
        var cloudStates = new CloudStateService();
        // The same CloudStateService goes to the tenant scope and to the updater, so states the
        // check stores reach SyncService.
        using var scope = Tenants.Scope(settings, cloudStates);
        var sync = scope.ServiceProvider.GetRequiredService<SyncService>();
        // Setup and a first Sync run before the queue exists, so the first onboarding is not
        // caught; only messages from the later sync are read.
        await sync.Setup();
        await sync.Sync(0);
        using var broker = Broker.Listen("4001");
        using var run = new Processes();
        await run.StartOnboarding(new SyncCheckResponseV2
        {
            TenantCloudStates =
            [
                new TenantCloudState
                {
                    CustomerNumber = 4001, TenantName = settings.Name, TenantType = settings.Type,
                    TableCloudStates =
                    [
                        new TableCloudState { TableName = "ProductTable", OnboardState = "Reonboard" },
                        new TableCloudState { TableName = "SettingsTable", SyncState = "Stopped", OnboardState = "Onboarded" }
                    ]
                }
            ]
        });

        // With only cloud states in the response the check returns false, but it stores the states
        // under the tenant's customer number, name and type.
        Assert.False(await Updater(Tenants.Options(run.Url, settings), cloudStates).CheckForUpdates(CancellationToken.None));
        Assert.True(cloudStates.CloudStates.ContainsKey((4001, settings.Name, settings.Type)));

        await using (var connection = new SqlConnection(new Tenant(settings).ConnectionString))
            await connection.ExecuteAsync("UPDATE SettingsTable SET SettingValue = 'Renamed' WHERE SettingName = 'VenueName'");
        await sync.Sync(0);

        await using var context = new SyncContext();
        var tables = await context.Tables.Where(t => t.Tenant!.CustomerNumber == "4001").ToDictionaryAsync(t => t.Name);
        Assert.Equal(Cloud.Sync.Core.SyncState.Stopped, tables["SettingsTable"].SyncState);
        var published = broker.Read();
        var onboarded = published.Where(m => m.DataType == "Onboard").Select(m => m.Type).ToHashSet();
        Assert.Contains("ProductTable", onboarded);
        // Reonboarding ProductTable also reonboards LocationStkTable as its dependant.
        Assert.Contains("LocationStkTable", onboarded);
        Assert.DoesNotContain(published, m => m.Type == "SettingsTable");
    }

    [Fact]
    public async Task New_settings_are_written_beside_the_service_which_restarts_for_update()
    {
        using var run = new Processes();
        // The new settings carry a different onboard URL, so the written file can be told apart
        // from the one the run started with.
        var newSettings = Tenants.Options("http://127.0.0.1:1/new");
        await run.StartOnboarding(new SyncCheckResponseV2 { Settings = newSettings });

        // The log is returned so that it shows in the failure message if update.bat is missing.
        var log = await run.RunServiceUntil(Tenants.Options(run.Url), "Service restarting for update");

        var written = JsonSerializer.Deserialize<SyncOptions>(await File.ReadAllTextAsync(Path.Combine(run.ServiceFolder, "appsettings.json")))!;
        Assert.Equal("http://127.0.0.1:1/new", written.UpdateOptions.OnboardURL);
        Assert.True(File.Exists(Path.Combine(run.ServiceFolder, "update.bat")), log);
    }

    [Fact]
    public async Task Version_update_is_unpacked_and_a_second_within_ten_minutes_is_skipped()
    {
        using var run = new Processes();
        await run.StartOnboarding(new SyncCheckResponseV2 { VersionUpdate = new VersionUpdate { URL = run.Url + "/updates/v2.zip", FileName = "v2.zip" } });
        using (var zip = ZipFile.Open(Path.Combine(run.Site, "updates", "v2.zip"), ZipArchiveMode.Create))
        {
            using (var entry = new StreamWriter(zip.CreateEntry("release-notes.txt").Open()))
                await entry.WriteAsync("version 2");
            // An explicit directory entry and a nested file check that folders inside the archive
            // are recreated on unpacking.
            zip.CreateEntry("runtimes/");
            using (var entry = new StreamWriter(zip.CreateEntry("runtimes/win/release-notes.txt").Open()))
                await entry.WriteAsync("windows");
        }

        await run.RunServiceUntil(Tenants.Options(run.Url), "Service restarting for update");

        var update = Path.Combine(run.ServiceFolder, "SwiftCSS_Update");
        Assert.Equal("version 2", await File.ReadAllTextAsync(Path.Combine(update, "release-notes.txt")));
        Assert.Equal("windows", await File.ReadAllTextAsync(Path.Combine(update, "runtimes", "win", "release-notes.txt")));
        // The downloaded archive must not remain in the update folder after unpacking.
        Assert.False(File.Exists(Path.Combine(update, "v2.zip")));

        // The second run reuses the same service folder, since it is copied only once, so it finds
        // the earlier download; within ten minutes it logs skipping download and goes on to tenant
        // setup instead of restarting.
        var second = await run.RunServiceUntil(Tenants.Options(run.Url), "Tenant setup complete");
        Assert.Contains("skipping download", second);
        Assert.DoesNotContain("Service restarting for update", second);
    }

    [Fact]
    public async Task A_refused_signature_gives_false()
    {
        using var run = new Processes();
        await run.StartOnboarding(new SyncCheckResponseV2 { Settings = Tenants.Options("http://127.0.0.1:1/new") }, secret: "AnotherSecretKey");

        Assert.False(await Updater(Tenants.Options(run.Url), new CloudStateService()).CheckForUpdates(CancellationToken.None));
        Assert.False(File.Exists(Path.Combine(run.Site, "last-request.json")));
    }
}
