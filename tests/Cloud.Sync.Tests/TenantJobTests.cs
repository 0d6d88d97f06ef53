/*
 * Tests the per-tenant jobs against SQL Server and the broker. They cover SyncService.Setup and
 * Sync over every table of a tenant, the change-tracking repository, and the journal where clauses
 * used when onboarding. They also run the built service as a process with more tenants than
 * processors. Read flattens the paged readers into one list. Each test uses a distinct customer
 * number.
 */
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Contracts.Payloads;
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Repository;
using Cloud.Sync.Core.Service;
using Cloud.Sync.Core.Service.EJ;
using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace Cloud.Sync.Tests;

/// <summary>The tenant jobs against the SQL Server stand-in and the broker that stubs/up.sh starts.</summary>
public class TenantJobTests
{
    /// <summary>
    /// Drains the async sequence of pages in order into one list; a reader with no pages gives an
    /// empty list.
    /// </summary>
    private static async Task<List<EntityChange<TEntity>>> Read<TEntity>(IAsyncEnumerable<IEnumerable<EntityChange<TEntity>>> reader) where TEntity : Contracts.Interfaces.ICloudEntity
    {
        var all = new List<EntityChange<TEntity>>();
        await foreach (var page in reader) all.AddRange(page);
        return all;
    }

    [Fact]
    public async Task Setup_and_sync_track_every_table_and_changes_come_back_with_their_operation()
    {
        var settings = Tenants.Of("BackOffice", 3001);
        // The connection string comes from a Tenant built straight from the settings, without
        // Setup.
        var connectionString = new Tenant(settings).ConnectionString;
        using var scope = Tenants.Scope(settings);
        var sync = scope.ServiceProvider.GetRequiredService<SyncService>();

        // Setup comes first: the tables it records and the tracking it turns on are what Sync and
        // the checks below depend on.
        await sync.Setup();
        await sync.Sync(0);

        await using (var context = new SyncContext())
        {
            // CustomerNumber is stored as text in the state database, so the tenant is found by
            // "3001".
            var tenant = await context.Tenants.Include(t => t.Tables).SingleAsync(t => t.CustomerNumber == "3001");
            Assert.Equal(sync.Entities.Select(e => e.TableName).Order(), tenant.Tables.Select(t => t.Name).Order());
            Assert.NotNull(tenant.Tables.Single(t => t.Name == "ProductTable").SyncVersion);
        }
        var tracked = (await ChangeTrackingRepository.CurrentlyTrackedTables(connectionString)).ToHashSet();
        await using var connection = new SqlConnection(connectionString);
        foreach (var entity in sync.Entities)
        {
            Assert.True(entity.IsChangeTracking, entity.TableName);
            // Every entity reports IsChangeTracking, yet LocationStkTable alone is missing from
            // SQL Server's tracked tables; each table must also have exactly one usp_sync_
            // procedure.
            Assert.Equal(entity.TableName != "LocationStkTable", tracked.Contains(entity.TableName));
            Assert.Equal(1, await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM sys.procedures WHERE name = @ProcedureName", new { ProcedureName = "usp_sync_" + entity.TableName }));
        }

        var product = sync.Entities.Single(e => e.TableName == "ProductTable");
        // A fresh code from eight hex characters, so reruns insert a new product.
        var code = "T" + Guid.NewGuid().ToString("N")[..8];
        await connection.ExecuteAsync($"INSERT INTO ProductTable (Inventory_Code, Description, Product_Type) VALUES ('{code}', 'New', 1)");
        await connection.ExecuteAsync($"UPDATE ProductTable SET Description = 'Changed' WHERE Inventory_Code = 'CHIPS'");
        await connection.ExecuteAsync($"DELETE FROM ProductTable WHERE Inventory_Code = '{code}'");
        // Each of the three statements commits on its own, so current is the version of the
        // delete, current - 1 that of the update and current - 2 that of the insert.
        var current = await ChangeTrackingRepository.GetCurrentTrackingVersion(connectionString);

        var changes = await Read(EntityRepository.GetChangesReader<ProductTable>(connectionString, "usp_sync_ProductTable", product.SyncVersion, current));

        // The row inserted and deleted since the last sync never reached the cloud, so its delete is left out.
        var changed = Assert.Single(changes);
        Assert.Equal((DatabaseOperation.U, "CHIPS", "Changed"), (changed.Operation, changed.Entity.Inventory_Code, changed.Entity.Description));

        // Starting from current - 2, the insert's own version, the row already existed at the
        // start, so its delete is reported after the update, in that order.
        var deletes = await Read(EntityRepository.GetChangesReader<ProductTable>(connectionString, "usp_sync_ProductTable", current - 2, current));
        Assert.Equal([DatabaseOperation.U, DatabaseOperation.D], deletes.Select(c => c.Operation));
    }

    [Fact]
    public async Task Enabling_change_tracking_fails_for_a_missing_table_and_succeeds_again_for_a_tracked_one()
    {
        var connectionString = new Tenant(Tenants.Of("BackOffice", 3002)).ConnectionString;

        // A missing table gives false rather than throwing.
        Assert.False(await ChangeTrackingRepository.EnableTableChangeTracking(connectionString, "NoSuchTable", Log.Logger));
        // The first call's result is ignored so that Sizes is tracked either way; a second call on
        // a table already tracked must still return true.
        await ChangeTrackingRepository.EnableTableChangeTracking(connectionString, "Sizes", Log.Logger);
        Assert.True(await ChangeTrackingRepository.EnableTableChangeTracking(connectionString, "Sizes", Log.Logger));
    }

    [Fact]
    public async Task Journal_where_clauses_keep_only_rows_from_the_cutoff()
    {
        var settings = Tenants.Of("BackOffice", 3003);
        using var scope = Tenants.Scope(settings);
        var tenant = scope.ServiceProvider.GetRequiredService<Tenant>();
        await tenant.Setup();
        var queries = scope.ServiceProvider.GetRequiredService<EJQueryService>();

        // Both clauses are SQL fragments qualified by table name; given to the onboard reader,
        // they return only transactions 12 and 13, and the item rows from ID 3 on belong to those
        // same two transactions.
        var clause = await queries.TransactionNumberWhereClause("EJTable");
        var items = await queries.EJItemIdWhereClause("EJItemsTable");

        Assert.Equal("EJTable.Transaction_Number >= 12", clause);
        Assert.Equal("EJItemsTable.ID >= 3", items);
        var rows = await Read(EntityRepository.GetOnboardReader<EJTable>(tenant.ConnectionString, clause));
        Assert.Equal([12L, 13L], rows.Select(r => r.Entity.Transaction_Number));
        var itemRows = await Read(EntityRepository.GetOnboardReader<EJItemsTable>(tenant.ConnectionString, items));
        Assert.Equal([12L, 13L], itemRows.Select(r => r.Entity.Transaction_Number));
    }

    [Fact]
    public async Task The_built_service_onboards_every_tenant_when_there_are_more_tenants_than_processors()
    {
        // ProcessorCount + 1 tenants, numbered 3101 upward, so the service always has at least one
        // more tenant than processors.
        var tenants = Enumerable.Range(1, Environment.ProcessorCount + 1).Select(n => Tenants.Of("BackOffice", 3100 + n)).ToArray();
        using var run = new Processes();

        // Done once every tenant's tables all have a sync version in the service's own state database.
        await run.RunServiceUntil(Tenants.Options("http://127.0.0.1:1", tenants), "Tenant setup complete", async () =>
        {
            // Polls the SQLite state database in the service's copied folder; a tenant counts as
            // done when none of its tables lacks a SyncVersion, which also holds for a tenant with
            // no table rows.
            await using var state = new SqliteConnection($"Data Source={Path.Combine(run.ServiceFolder, SyncContext.DbName)}");
            return await state.ExecuteScalarAsync<int>(@"SELECT COUNT(*) FROM Tenants WHERE NOT EXISTS
                (SELECT 1 FROM Tables WHERE Tables.TenantId = Tenants.Id AND Tables.SyncVersion IS NULL)") == tenants.Length;
        });
    }
}
