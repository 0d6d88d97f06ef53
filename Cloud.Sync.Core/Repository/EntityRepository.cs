/*
 * Reads change-tracked rows from SQL Server in fixed-size pages and builds the stored procedure
 * that serves those pages. CreateChangesProcedure writes a procedure over CHANGETABLE whose four
 * parameters match the anonymous object GetChangesReader sends. GetChangesReader then calls that
 * procedure page by page and maps each row into an EntityChange. GetOnboardReader pages through
 * the table itself, ordered by primary key, for a full load. GetColumns supplies the column names
 * and primary-key flags that shape both the generated SELECT and the ORDER BY lists.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using Cloud.Sync.Contracts.Payloads;
using Cloud.Sync.Contracts.Interfaces;
using Dapper;

namespace Cloud.Sync.Core.Repository;

public class EntityRepository
{
    /// <summary>
    /// Nothing runs until enumeration starts. The finally block disposes the connection when
    /// enumeration ends, including when the caller stops early. procedureName must accept
    /// LastSyncVersion, NewSyncVersion, Offset and ChunkSize.
    /// </summary>
    public static async IAsyncEnumerable<IEnumerable<EntityChange<TEntity>>> GetChangesReader<TEntity>(string connectionString, string procedureName, long? lastSyncVersion, long newSyncVersion, int chunkSize = 10000) where TEntity : ICloudEntity
	{
        SqlConnection? connection = null;
        SqlTransaction? transaction = null;

        try
        {
            var iteration = 0;
            connection = new SqlConnection(connectionString);
            await connection.OpenAsync();
            // Every page is read inside one transaction on this connection. The transaction is
            // passed to each query because SqlClient rejects a command that lacks it while a local
            // transaction is pending.
            transaction = connection.BeginTransaction();

            while (true)
            {
                // Offset grows by chunkSize per pass: with 10000, passes read rows 0, 10000, 20000
                // and so on. Paging stays stable only while the procedure orders by change version
                // and primary key and the bounds stay fixed.
                var batch = new
                {
                    LastSyncVersion = lastSyncVersion,
                    NewSyncVersion = newSyncVersion,
                    Offset = chunkSize * iteration++,
                    ChunkSize = chunkSize,
                };

                // Each row is split at the ChangeVersion column: earlier columns fill TEntity, and
                // ChangeVersion onward fills EntityChange. The lambda then attaches the entity.
                // Results are buffered and the command timeout is 100 seconds.
                var results = await connection.QueryAsync<TEntity, EntityChange<TEntity>, EntityChange<TEntity>>(procedureName,
                    (TEntity e, EntityChange<TEntity> ec) =>
                    {
                        ec.Entity = e;
                        return ec; 
                    }, batch, transaction, true, nameof(EntityChange<TEntity>.ChangeVersion), 100, 
                    commandType: CommandType.StoredProcedure);

                // An empty page ends the loop, so 25000 rows with chunkSize 10000 take four calls:
                // 10000, 10000, 5000, then none.
                if (results.Any() is false)
                    break;

                yield return results;
            }
        }

        finally
        {
            if (connection is not null)
                connection.Dispose();

            transaction = null;
            connection = null;
        }
    }

    public static async IAsyncEnumerable<IEnumerable<EntityChange<TEntity>>> GetOnboardReader<TEntity>(string connectionString, string whereClause = "", int chunkSize = 10000) where TEntity : ICloudEntity
    {
        SqlConnection? connection = null;
        SqlTransaction? transaction = null;

        try
        {
            var iteration = 0;
            connection = new SqlConnection(connectionString);
            await connection.OpenAsync();
            // Keys are read before BeginTransaction because GetColumns sends its query without a
            // transaction. The table name is the TEntity type name, and the table needs a primary
            // key, since the ORDER BY list is built only from those columns.
            var primaryKeys = (await GetColumns(connection, typeof(TEntity).Name)).Where(c => c.IsPrimaryKey).Select(c => c.Name);
            transaction = connection.BeginTransaction();

            while (true)
            {
                var batch = new
                {
                    Offset = chunkSize * iteration++,
                    ChunkSize = chunkSize,
                };

				// whereClause is inserted verbatim after WHERE; a blank or whitespace value leaves
				// the query unfiltered.
				var sql = $@"
                    SELECT  * 
                    FROM    {typeof(TEntity).Name} 
                    {(!string.IsNullOrWhiteSpace(whereClause) ? "WHERE     " + whereClause : "")}
                    ORDER BY 
						{string.Join(", ", primaryKeys)}
                    OFFSET
                        @Offset ROWS 
                    FETCH NEXT 
                        @ChunkSize ROWS ONLY;
                ";

				var results = await connection.QueryAsync<TEntity>(sql, batch, transaction, 100);

				if (results.Any() is false)
                    break;

                // Select is lazy, so each enumeration of a page builds new EntityChange objects
                // that hold only Entity, with the change fields left at their defaults.
                yield return results.Select(s => new EntityChange<TEntity>{ Entity = s });
            }
        }
        finally
        {
            if (connection is not null)
                connection.Dispose();

            transaction = null;
            connection = null;
        }
	}

    public static async Task<string> CreateChangesProcedure(string connectionString, string tableName, string procedureName, string whereClause = "")
    {
        // Keeps every non-delete row but drops deletes of rows created after the last sync. With
        // LastSyncVersion 50, a row created at 60 and deleted at 70 is left out, while one created
        // at 40 and deleted at 70 comes through.
        var deleteClause = "AND (CT.SYS_CHANGE_OPERATION <> 'D' OR CT.SYS_CHANGE_CREATION_VERSION IS NULL OR CT.SYS_CHANGE_CREATION_VERSION <= @LastSyncVersion)";

        // For these two tables the delete filter is omitted, so every delete in the version range
        // is returned.
        if (tableName == "TouchKeysFree" || tableName == "TouchKeysFixed")
            deleteClause = string.Empty;

        var connection = new SqlConnection(connectionString);

        try
        {
            // The connection is never opened here; Dapper opens a closed connection for each call
            // and closes it again.
            var columns = await GetColumns(connection, tableName);
            var primaryKeys = columns.Where(c => c.IsPrimaryKey).Select(c => c.Name);
            // Existence is checked by name alone and decides between ALTER and CREATE, so a rerun
            // replaces the body.
            var procExists = await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM sys.procedures WHERE name = @ProcedureName", new { ProcedureName = procedureName });

			// The column order is what GetChangesReader's split relies on: change-tracking keys,
			// then table columns, then ChangeVersion onward. The LEFT JOIN keeps deleted rows,
			// whose table columns come back NULL.
			var procedure = $@"
            {(procExists > 0 ? "ALTER" : "CREATE")} PROCEDURE {procedureName}
                @LastSyncVersion BIGINT,
                @NewSyncVersion BIGINT,
                @Offset INT,
                @ChunkSize INT
            AS
            BEGIN 
                SELECT
                    {string.Join(",\n\t\t\t\t\t", primaryKeys.Select(keyName => "CT." + keyName))},
                    {string.Join(",\n\t\t\t\t\t", columns.Select(c => tableName + "." + c.Name))},
                    CT.SYS_CHANGE_VERSION          AS ChangeVersion,
                    CT.SYS_CHANGE_CREATION_VERSION AS CreateVersion,
                    CT.SYS_CHANGE_OPERATION        AS Operation,
                    CT.SYS_CHANGE_COLUMNS          AS ChangeColumns,
                    CT.SYS_CHANGE_CONTEXT          AS ChangeContext
                FROM 
                    CHANGETABLE(CHANGES {tableName}, @LastSyncVersion) AS CT
                LEFT JOIN 
                    {tableName} ON {string.Join(" AND ", primaryKeys.Select(pk => $"{tableName}.{pk} = CT.{pk}"))}
                WHERE 
                    CT.SYS_CHANGE_VERSION <= @NewSyncVersion
                {deleteClause}
                {(!string.IsNullOrWhiteSpace(whereClause) ? "AND " + whereClause : "")}
                ORDER BY 
                    CT.SYS_CHANGE_VERSION, {string.Join(", ", primaryKeys.Select(keyName => "CT." + keyName))}
                OFFSET
                    @Offset ROWS
                FETCH NEXT
                    @ChunkSize ROWS ONLY
            END";

			await connection.ExecuteAsync(procedure);

            // First throws if the table has no primary key column.
            return primaryKeys.First();
		}
		finally
        {
            connection.Dispose();
        }
    }

    public static async Task<long> AverageRowSize(string connectionString, string tableName)
    {
        var connection = new SqlConnection(connectionString);

        try
        {
            // used_pages / 128 gives megabytes of 8 KB pages, rounded to two places and multiplied
            // by 1,000,000. For example, 1280 pages gives 10.00, so 10,000,000, and over 50,000
            // rows that is 200. Pages from all indexes are summed, and rows are the smallest
            // partition count. NULLIF turns zero rows into NULL instead of a divide error.
            const string sql = @"
                    SELECT 
                        CAST((ROUND((SUM(a.used_pages) / 128.00), 2) * 1000000) / NULLIF(MIN(p.Rows), 0) AS NUMERIC(36, 0))
                    FROM sys.tables t
                        INNER JOIN	sys.indexes i			ON t.OBJECT_ID = i.object_id
                        INNER JOIN	sys.partitions p		ON i.object_id = p.OBJECT_ID AND i.index_id = p.index_id
                        INNER JOIN	sys.allocation_units a	ON p.partition_id = a.container_id
                    WHERE t.[Name] = @TableName
                    GROUP BY t.[Name]
                ";

            return await connection.ExecuteScalarAsync<long>(sql, new { TableName = tableName });
        }

        finally
        {
            connection.Dispose();
        }
    }

    public static async Task<List<(string Name, bool IsPrimaryKey)>> GetColumns(SqlConnection connection, string tableName)
    {
        var columns = new List<(string Name, bool IsPrimaryKey)>();

        // Tuples are filled by position: the name first, then 1 when the column belongs to the
        // primary-key index. The table is matched by name only, and the rows have no ORDER BY.
        var query = await connection.QueryAsync<(string, bool)>(@"
                    SELECT 
                        c.name AS [Name],
                        CASE 
                            WHEN ic.column_id IS NOT NULL THEN 1 
                            ELSE 0 
                        END AS IsPrimaryKey
                    FROM sys.columns c
                    INNER JOIN sys.tables t ON c.object_id = t.object_id
                    LEFT JOIN (
                        SELECT ic.object_id, ic.column_id
                        FROM sys.index_columns ic
                        INNER JOIN sys.indexes i ON ic.object_id = i.object_id AND ic.index_id = i.index_id
                        WHERE i.is_primary_key = 1
                    ) ic ON c.object_id = ic.object_id AND c.column_id = ic.column_id
                    WHERE t.name = @TableName;
                ", new { TableName = tableName });

		columns.AddRange(query);
        return columns;
    }
}
