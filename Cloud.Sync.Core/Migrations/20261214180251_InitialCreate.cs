/*
 * An Entity Framework Core migration that builds the SQLite schema: a one-column Config table,
 * SyncEntities keyed by tenant and name, Tenants, Tables that belong to a tenant, and Stagings
 * that belong to a table. Up creates each principal table before the tables whose foreign keys
 * point at it, then adds the indexes. Down drops the dependent tables before their principals, so
 * no foreign key is left pointing at a dropped table. Deleting a tenant cascades to its Tables
 * rows and, through them, to their Stagings rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Cloud.Sync.Core.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Config holds nothing but its key; the Guid is stored as TEXT, as the type argument
            // shows.
            migrationBuilder.CreateTable(
                name: "Config",
                columns: table => new
                {
                    ServiceId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Config", x => x.ServiceId);
                });

            // The key is the pair (Tenant, Name), so one Name may appear once per Tenant. Tenant
            // here is free text and has no foreign key to Tenants, so deleting a tenant leaves
            // these rows in place. Both SyncVersion and LastChanged may be null.
            migrationBuilder.CreateTable(
                name: "SyncEntities",
                columns: table => new
                {
                    Tenant = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    SyncVersion = table.Column<long>(type: "INTEGER", nullable: true),
                    LastChanged = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SyncEntities", x => new { x.Tenant, x.Name });
                });

            // Id is assigned by SQLite autoincrement. The DateTime column is stored as TEXT and
            // may be null, while Type is a required text column.
            migrationBuilder.CreateTable(
                name: "Tenants",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CustomerNumber = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    HistoricalDataCutoff = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Type = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Tenants", x => x.Id);
                });

            // SyncVersion and StagedSyncVersion are nullable 64-bit integers, so a table can exist
            // before any version is recorded. SyncState is stored as text, and LastSync may be
            // null.
            migrationBuilder.CreateTable(
                name: "Tables",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    TenantId = table.Column<int>(type: "INTEGER", nullable: false),
                    SyncVersion = table.Column<long>(type: "INTEGER", nullable: true),
                    StagedSyncVersion = table.Column<long>(type: "INTEGER", nullable: true),
                    SyncRate = table.Column<int>(type: "INTEGER", nullable: false),
                    SyncState = table.Column<string>(type: "TEXT", nullable: false),
                    LastSync = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Tables", x => x.Id);
                    // Deleting a Tenants row deletes every Tables row that carries its Id.
                    table.ForeignKey(
                        name: "FK_Tables_Tenants_TenantId",
                        column: x => x.TenantId,
                        principalTable: "Tenants",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Id is a 64-bit autoincrement key. Each row stores a non-null BLOB payload together
            // with the batch, page, row count and latest version that describe it. TableName is
            // kept beside the TableId foreign key.
            migrationBuilder.CreateTable(
                name: "Stagings",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TableId = table.Column<int>(type: "INTEGER", nullable: false),
                    TableName = table.Column<string>(type: "TEXT", nullable: false),
                    DataType = table.Column<string>(type: "TEXT", nullable: false),
                    Batch = table.Column<int>(type: "INTEGER", nullable: false),
                    PublishPage = table.Column<int>(type: "INTEGER", nullable: false),
                    LatestSyncVersion = table.Column<long>(type: "INTEGER", nullable: false),
                    RowCount = table.Column<int>(type: "INTEGER", nullable: false),
                    Payload = table.Column<byte[]>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Stagings", x => x.Id);
                    // The cascade from Tables completes the chain: removing a tenant removes its
                    // tables, and removing a table removes its Stagings rows.
                    table.ForeignKey(
                        name: "FK_Stagings_Tables_TableId",
                        column: x => x.TableId,
                        principalTable: "Tables",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index is not unique, so any number of Stagings rows can point at one table.
            migrationBuilder.CreateIndex(
                name: "IX_Stagings_TableId",
                table: "Stagings",
                column: "TableId");

            // The index is not unique, so the database itself does not reject two Tables rows with
            // the same TenantId and Name.
            migrationBuilder.CreateIndex(
                name: "IX_Tables_TenantId_Name",
                table: "Tables",
                columns: new[] { "TenantId", "Name" });

            // Unique: inserting a second tenant with the same CustomerNumber and Name fails.
            migrationBuilder.CreateIndex(
                name: "IX_Tenants_CustomerNumber_Name",
                table: "Tenants",
                columns: new[] { "CustomerNumber", "Name" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Config and SyncEntities have no foreign keys, so they can go at any point. Stagings
            // must go before Tables, and Tables before Tenants.
            migrationBuilder.DropTable(
                name: "Config");

            migrationBuilder.DropTable(
                name: "Stagings");

            migrationBuilder.DropTable(
                name: "SyncEntities");

            migrationBuilder.DropTable(
                name: "Tables");

            migrationBuilder.DropTable(
                name: "Tenants");
        }
    }
}
