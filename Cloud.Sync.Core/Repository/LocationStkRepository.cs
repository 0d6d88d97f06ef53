/*
 * Builds and pages through a change feed for LocationStkTable that is derived from sale dates and
 * stock movements rather than from SQL Server change tracking. CreateChangesProcedure must run
 * first: it writes a stored procedure that returns changed rows in pages ordered by location and
 * inventory code. GetChangesReader then calls that procedure by name on one connection and
 * transaction, asking for one page after another until a page comes back empty.
 */
using Cloud.Sync.Contracts.Entities.BackOffice;
using Cloud.Sync.Contracts.Payloads;
using Dapper;
using Microsoft.Data.SqlClient;

namespace Cloud.Sync.Core.Repository
{
    /// <summary>
    /// Both members are static, and they share state only through the stored procedure name that
    /// the caller passes to each.
    /// </summary>
    public class LocationStkRepository
    {
        /// <summary>
        /// Creates a change data capture (CDC) procedure that will provide chunks of LocationStkTable changes based on the data in the StockMovementsTable
        /// </summary>
        public static async Task<string> CreateChangesProcedure(string connectionString, string tableName, string procedureName)
        {
            //create an Enumerable of columns to use in the change procedure
            using var connection = new SqlConnection(connectionString);

            // Use EntityRepository.GetColumns to get columns and primary key
            var columns = await EntityRepository.GetColumns(connection, tableName);
            // The query is lazy and is only read by First() at the end, which throws if the table
            // has no primary key column.
            var primaryKeys = columns.Where(c => c.IsPrimaryKey).Select(c => c.Name);

            // Check if stored procedure already exists
            var procExists = await connection.ExecuteScalarAsync<int>(
                "SELECT COUNT(*) FROM sys.procedures WHERE name = @ProcedureName",
                new { ProcedureName = procedureName });

            // SQL for change data capture procedure
            var columnList = string.Join(",\n\t\t\t\t\t\t", columns.Select(c => $"{tableName}.{c.Name}"));

            // ALTER is used when a procedure with this name already exists, so a rerun replaces
            // its body. A row qualifies if it was sold since @LastSync or has a stock movement at
            // its location since then. Products of type 0 or 5 are left out. UNION drops rows
            // matched by both branches. Every row is reported as an update with CreateVersion 0
            // and the caller's version as ChangeVersion.
            var procedure = $@"
            {(procExists > 0 ? "ALTER" : "CREATE")} PROCEDURE {procedureName}
                @NewSyncVersion BIGINT,
                @LastSync DATETIME,
                @Offset INT,
                @ChunkSize INT
            AS
            BEGIN
                SET NOCOUNT ON;

                ;WITH ValidProducts AS
                (
                    SELECT Inventory_Code
                    FROM ProductTable WITH (NOLOCK)
                    WHERE Product_Type NOT IN (0, 5)
                ),
                Changes AS
                (
                    SELECT
                        {columnList},
                        @NewSyncVersion                             AS ChangeVersion,
                        CAST(0 AS BIGINT)                           AS CreateVersion,
                        'U'                                         AS Operation,
                        CAST(NULL AS VARBINARY(MAX))                AS ChangeColumns,
                        CAST(NULL AS VARBINARY(MAX))                AS ChangeContext
                    FROM LocationStkTable WITH (NOLOCK)
                    INNER JOIN ValidProducts ON LocationStkTable.Inventory_Code = ValidProducts.Inventory_Code
                    WHERE LocationStkTable.Last_Sold >= @LastSync

                    UNION

                    SELECT
                        {columnList},
                        @NewSyncVersion,
                        CAST(0 AS BIGINT),
                        'U',
                        CAST(NULL AS VARBINARY(MAX)),
                        CAST(NULL AS VARBINARY(MAX))
                    FROM LocationStkTable WITH (NOLOCK)
                    INNER JOIN ValidProducts ON LocationStkTable.Inventory_Code = ValidProducts.Inventory_Code
                    WHERE EXISTS (
                        SELECT 1
                        FROM StockMovementsTable sm WITH (NOLOCK)
                        WHERE sm.SQLPostDate >= @LastSync
                          AND sm.MovementsInventory_Code = LocationStkTable.Inventory_Code
                          AND sm.[Location] = LocationStkTable.Location_Number
                    )
                )
                SELECT *
                FROM Changes
                ORDER BY Location_Number, Inventory_Code
                OFFSET @Offset ROWS
                FETCH NEXT @ChunkSize ROWS ONLY;
            END
            ";

            //execute the create procedure
            await connection.ExecuteAsync(procedure);

            //return the primary key of the table
            return primaryKeys.First();
        }

        /// <summary>
        /// Get changes for the LocationStkTable as an IAsyncEnumerable of chunks
        /// </summary>
        public static async IAsyncEnumerable<IEnumerable<EntityChange<LocationStkTable>>> GetChangesReader(string connectionString, string procedureName, long newSyncVersion, DateTime lastSync, int chunkSize)
        {
            // This counts pages, not rows. The row offset is chunkSize times this value, so with a
            // chunkSize of 500 the third call skips 1000 rows.
            int offset = 0;

            using var connection = new SqlConnection(connectionString);
            // BeginTransaction needs an open connection, so it is opened here rather than left for
            // Dapper to open.
            await connection.OpenAsync();

            //create SQL Transaction as we are reading uncommitted data
            using var transaction = connection.BeginTransaction();

            // The loop only stops on an empty page, so the procedure's ORDER BY must stay stable
            // for the pages not to overlap.
            while (true)
            {
                var parameters = new { NewSyncVersion = newSyncVersion, LastSync = lastSync, Offset = chunkSize * offset, ChunkSize = chunkSize };

                // Columns before ChangeVersion map to LocationStkTable, and the rest map to
                // EntityChange. The lambda then attaches the entity to its change. The timeout is
                // 100 seconds.
                IEnumerable<EntityChange<LocationStkTable>> chunk = 
                    await connection.QueryAsync<LocationStkTable, EntityChange<LocationStkTable>, EntityChange<LocationStkTable>>
                    (
                        procedureName,
                        (e, ec) => { ec.Entity = e; return ec; },
                        param: parameters,
                        transaction: transaction,
                        splitOn: "ChangeVersion",
                        commandTimeout: 100,
                        commandType: System.Data.CommandType.StoredProcedure
                    );

                if (!chunk.Any())
                    break;

                // The connection and transaction stay open while the consumer handles each chunk,
                // and are disposed only when enumeration ends.
                yield return chunk;
                // If the consumer stops early, the remaining pages are never requested.
                offset++;
            }
        }
    }
}
