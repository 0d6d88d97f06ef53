/*
 * Entity Framework Core context over a SQLite file beside the running executable, exposing config,
 * tenants, their tables, staged payloads and old sync entities. OnConfiguring points every
 * instance at the same file, and OnModelCreating sets the keys, indexes and the tenant-to-table
 * and table-to-staging relations.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cloud.Sync.Core.Model;
using Microsoft.Data.SqlClient.DataClassification;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Serilog;
// ReSharper disable RedundantJsonPropertyAttribute

namespace Cloud.Sync.Core.Data;

public class SyncContext : DbContext
{
    public SyncContext()
    {
    }

    public const string DbName = "SwiftCSS.db";

    public DbSet<SyncConfig> Config { get; set; } = null!;

    public DbSet<SyncTenant> Tenants { get; set; } = null!;

    public DbSet<SyncTable> Tables { get; set; } = null!;

    public DbSet<SyncStaging> Stagings { get; set; } = null!;
    
    public DbSet<OldSyncEntity> SyncEntities { get; set; } = null!;

    /// <summary>
    /// Built once from the process path's directory; a process at /app/svc gives /app/SwiftCSS.db
    /// on Linux. Only this class can set it.
    /// </summary>
    public static string DbPath { get; private set; } = $"{Path.GetDirectoryName(Environment.ProcessPath!)}{Path.DirectorySeparatorChar}{DbName}";

    protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite($"Data Source={DbPath}");

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<SyncConfig>()
            .HasKey(c => c.ServiceId);
        
        // Customer number and name are unique together, so saving a second tenant with the same
        // pair fails.
        modelBuilder.Entity<SyncTenant>()
            .HasIndex(tenant => new { tenant.CustomerNumber, tenant.Name }).IsUnique();

        // Each table belongs to one tenant through TenantId, and a tenant's Tables collection
        // holds all of them.
        modelBuilder.Entity<SyncTenant>()
            .HasMany(tenant => tenant.Tables)
            .WithOne(table => table.Tenant)
            .HasForeignKey(table => table.TenantId);

        // Speeds up lookups by tenant and table name; this index is not unique, so duplicate pairs
        // are allowed.
        modelBuilder.Entity<SyncTable>()
            .HasIndex(table => new { table.TenantId, table.Name });

        // Staging rows point to their table through TableId.
        modelBuilder.Entity<SyncTable>()
            .HasMany(table => table.Stagings)
            .WithOne(staging => staging.Table)
            .HasForeignKey(staging => staging.TableId);

        // SyncEntity
        modelBuilder.Entity<OldSyncEntity>()
            .HasKey(s => new { Tenant = s.Tenant, Name = s.Name });
    }
}
