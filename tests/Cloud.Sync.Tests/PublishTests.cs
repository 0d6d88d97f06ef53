/*
 * End-to-end tests that publish one table's pages to the broker, using SQL Server data. Prepare
 * builds a tenant scope, turns on database change tracking and messaging, and sets up the table.
 * The table's Onboard or Sync then stages pages and publishes them, and a Broker queue bound to
 * the customer number collects what was sent. Each message body is gzip-compressed JSON with
 * Metadata and Changes, checked against an HMAC Signature header. A second test aims the tenant at
 * an exchange that does not exist, to show that an unconfirmed publish leaves its stagings in
 * place.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Repository;
using Cloud.Sync.Core.Service;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Cloud.Sync.Tests;

/// <summary>Publishing staged pages to the broker that stubs/up.sh starts.</summary>
public class PublishTests
{
    /// <summary>
    /// A tenant scope with its tenant, database change tracking (as SyncService.Setup turns it on)
    /// and messaging set up, and one table ready to sync.
    /// </summary>
    private static async Task<(IServiceScope Scope, Tenant Tenant, IEntityService Table)> Prepare(TenantSettings settings, string table)
    {
        // The caller owns the returned scope and must dispose it. The steps run in order: tenant
        // setup first, then database change tracking on its connection string, then messaging,
        // then the table.
        var scope = Tenants.Scope(settings);
        var tenant = scope.ServiceProvider.GetRequiredService<Tenant>();
        await tenant.Setup();
        await ChangeTrackingRepository.EnableDatabaseChangeTracking(tenant.ConnectionString, 14);
        scope.ServiceProvider.GetRequiredService<MessageService>().Setup();
        // Tables are keyed by tenant type; Single throws when that type has no table of the given
        // name, or more than one.
        var entity = scope.ServiceProvider.GetKeyedServices<IEntityService>(settings.Type).Single(e => e.TableName == table);
        await entity.Setup(false);
        return (scope, tenant, entity);
    }

    private static JsonElement Payload(Broker.Message message)
    {
        // The body is gzip-compressed JSON; the document is not disposed, so the returned
        // RootElement stays readable.
        using var gzip = new GZipStream(new MemoryStream(message.Body), CompressionMode.Decompress);
        return JsonDocument.Parse(gzip).RootElement;
    }

    [Fact]
    public async Task Onboard_publishes_signed_pages_and_a_later_change_follows()
    {
        var settings = Tenants.Of("BackOffice", 5001);
        // Bound before anything is published, with the customer number as routing key, so both the
        // onboard and the later change message for tenant 5001 are caught.
        using var broker = Broker.Listen("5001");
        var (scope, tenant, settingsTable) = await Prepare(settings, "SettingsTable");
        using var _ = scope;
        var connectionString = tenant.ConnectionString;
        var version = await ChangeTrackingRepository.GetCurrentTrackingVersion(connectionString);

        // Onboarding at the current tracking version must leave no stagings for the table and must
        // record that version as its SyncVersion.
        Assert.True(await settingsTable.Onboard(version));

        await using (var context = new SyncContext())
        {
            Assert.False(await context.Stagings.AnyAsync(s => s.TableId == settingsTable.Id));
            Assert.Equal(version, (await context.Tables.FindAsync(settingsTable.Id))!.SyncVersion);
        }
        var onboard = Assert.Single(broker.Read());
        Assert.Equal(("SettingsTable", "Onboard"), (onboard.Type, onboard.DataType));
        AssertSigned(onboard);
        var payload = Payload(onboard);
        Assert.Equal(version, payload.GetProperty("Metadata").GetProperty("LatestChangeVersion").GetInt64());
        // The VenueName row, updated below, must be among the onboarded rows.
        Assert.Contains(payload.GetProperty("Changes").EnumerateArray(), c => c.GetProperty("Entity").GetProperty("SettingName").GetString() == "VenueName");

        await using (var connection = new SqlConnection(connectionString))
            await connection.ExecuteAsync("UPDATE SettingsTable SET SettingValue = 'Corner Bar' WHERE SettingName = 'VenueName'");
        // Syncing from the recorded version up to the new current one publishes just the one
        // update.
        Assert.True(await settingsTable.Sync(await ChangeTrackingRepository.GetCurrentTrackingVersion(connectionString)));

        var changes = Assert.Single(broker.Read());
        Assert.Equal(("SettingsTable", "Changes"), (changes.Type, changes.DataType));
        AssertSigned(changes);
        var change = Assert.Single(Payload(changes).GetProperty("Changes").EnumerateArray());
        // Operation is serialized as the integer value of DatabaseOperation, here U.
        Assert.Equal((int)Cloud.Sync.Contracts.Payloads.DatabaseOperation.U, change.GetProperty("Operation").GetInt32());
        Assert.Equal("Corner Bar", change.GetProperty("Entity").GetProperty("SettingValue").GetString());

        // The signature is the HMAC of the customer number's double, the database reference and the payload.
        void AssertSigned(Broker.Message message)
        {
            using var hmac = new HMACSHA256(Convert.FromBase64String(settings.SigningKey));
            // The key is base64. The signed bytes are the customer number's BitConverter bytes
            // (machine byte order), the UTF-8 database reference, then the compressed body; the
            // header holds the lowercase hex digest as UTF-8 bytes.
            var signed = BitConverter.GetBytes(settings.CustomerNumber).Concat(Encoding.UTF8.GetBytes(tenant.DatabaseReference)).Concat(message.Body).ToArray();
            Assert.Equal(Convert.ToHexString(hmac.ComputeHash(signed)).ToLowerInvariant(), Encoding.UTF8.GetString((byte[])message.Headers["Signature"]));
        }
    }

    [Fact]
    public async Task An_unconfirmed_publish_keeps_the_stagings_and_sync_returns_false()
    {
        var settings = Tenants.Of("BackOffice", 5002);
        var (onboarded, tenant, sizes) = await Prepare(settings, "Sizes");
        // A first scope onboards Sizes normally, so the table has a SyncVersion to sync from, and
        // is then disposed.
        Assert.True(await sizes.Onboard(await ChangeTrackingRepository.GetCurrentTrackingVersion(tenant.ConnectionString)));
        onboarded.Dispose();

        // Copies the broker settings with only the exchange changed; since the same settings
        // object goes to the next Prepare, the new scope publishes to the missing exchange.
        settings.RabbitMQSettings = new RabbitMQSettings
        {
            HostName = settings.RabbitMQSettings!.HostName, UserName = settings.RabbitMQSettings.UserName, Password = settings.RabbitMQSettings.Password,
            VirtualHost = settings.RabbitMQSettings.VirtualHost, ExchangeName = "no-such-exchange"
        };
        var (scope, _, table) = await Prepare(settings, "Sizes");
        using var __ = scope;
        await using (var connection = new SqlConnection(tenant.ConnectionString))
            await connection.ExecuteAsync($"INSERT INTO Sizes (ID, Description) VALUES ({Random.Shared.Next(1000, int.MaxValue)}, 'Jug')");

        // The publish to the missing exchange is not confirmed, so Sync returns false and the
        // Changes staging remains for a later attempt.
        Assert.False(await table.Sync(await ChangeTrackingRepository.GetCurrentTrackingVersion(tenant.ConnectionString)));

        await using var context = new SyncContext();
        Assert.True(await context.Stagings.AnyAsync(s => s.TableId == table.Id && s.DataType == "Changes"));
    }
}
