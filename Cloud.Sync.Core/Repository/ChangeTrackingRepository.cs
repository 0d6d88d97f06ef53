/*
 * Static helpers that manage and query SQL Server change tracking through Dapper, each opening its
 * own SqlConnection from the given connection string and disposing it when the call ends.
 * Database-level tracking has to be on before a table can be tracked, so
 * EnableDatabaseChangeTracking comes before the table methods. The table methods catch errors from
 * their ALTER statement, log the unexpected ones and report the outcome as a bool. The remaining
 * methods read the current tracking version, detect running maintenance commands, and list tracked
 * tables and foreign-key dependencies.
 */
using Dapper;
using Microsoft.Data.SqlClient;
using Serilog;

namespace Cloud.Sync.Core.Repository;

public class ChangeTrackingRepository
{
    public static async Task EnableDatabaseChangeTracking(string connectionString, int daysRetention)
    {
        //https://docs.microsoft.com/en-us/sql/relational-databases/track-changes/track-data-changes-sql-server?view=sql-server-ver16

        await using var connection = new SqlConnection(connectionString);
        // The IF checks sys.change_tracking_databases for the current database: when it is absent,
        // tracking is turned on with auto cleanup; when it is present, only the retention is
        // changed, so repeated calls just apply the newest value. daysRetention is written
        // straight into the SQL text, so 7 becomes CHANGE_RETENTION = 7 DAYS.
        await connection.ExecuteAsync($@" 
                IF 0 = (SELECT COUNT(*) FROM sys.change_tracking_databases WHERE database_id=DB_ID())
                BEGIN
	                ALTER DATABASE CURRENT   
	                SET CHANGE_TRACKING = ON  
	                (CHANGE_RETENTION = {daysRetention} DAYS, AUTO_CLEANUP = ON)
                END
                ELSE
                BEGIN
                    ALTER DATABASE CURRENT SET CHANGE_TRACKING (CHANGE_RETENTION = {daysRetention} DAYS)
                END 
            ");
    }

    public static async Task<bool> EnableTableChangeTracking(string connectionString, string tableName, ILogger logger)
    {
        await using var connection = new SqlConnection(connectionString);
        try
        {
            // The name is wrapped in brackets and each closing bracket is doubled so it reads as
            // one identifier, e.g. a]b becomes [a]]b]; a null name gives empty brackets.
            await connection.ExecuteAsync($"ALTER TABLE [{tableName?.Replace("]", "]]")}] ENABLE CHANGE_TRACKING");
        }
        catch (SqlException e)
        {
            // Known error numbers map straight to a result without logging; any other SQL error is
            // logged with the table name and reported as false.
            switch (e.Number)
            {
                case 4937: // Change tracking cannot be enabled on a table with a clustered columnstore index: https://docs.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-change-tracking-tables-transact-sql?view=sql-server-ver16#change_tracking_is_enabled
                    return false;
                case 1022: // already enabled
                    return true;
                default:
                    logger.ForContext<ChangeTrackingRepository>()
                        .ForContext("Table", tableName)
                        .Error(e, "Error Enabling Change Tracking");
                    return false;
            }
        }
        catch (Exception e)
        {
            // Non-SQL exceptions are logged with the table name in the same way and also give
            // false.
            logger.ForContext<ChangeTrackingRepository>()
                .ForContext("Table", tableName)
                .Error(e, "Error Enabling Change Tracking");
            return false;
        }

        // Reached only when the ALTER finished without an exception.
        return true;
    }

    public static async Task<bool> DisableTableChangeTracking(string connectionString, string tableName, ILogger logger)
    {
        await using var connection = new SqlConnection(connectionString);
        try
        {
            // Uses the same bracket quoting as EnableTableChangeTracking.
            await connection.ExecuteAsync($"ALTER TABLE [{tableName?.Replace("]", "]]")}] DISABLE CHANGE_TRACKING");
        }
        catch (SqlException e)
        {
            // Uses the same mapping as EnableTableChangeTracking: 4937 gives false, 1022 gives
            // true, and any other number is logged and gives false.
            switch (e.Number)
            {
                case 4937: // Change tracking cannot be enabled on a table with a clustered columnstore index: https://docs.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-change-tracking-tables-transact-sql?view=sql-server-ver16#change_tracking_is_enabled
                    return false;
                case 1022:
                    return true;
                default:
                    logger.ForContext<ChangeTrackingRepository>()
                        .ForContext("Table", tableName)
                        .Error(e, "Error Disbling Change Tracking");
                    return false;
            }
        }
        catch (Exception e)
        {
            logger.ForContext<ChangeTrackingRepository>()
                .ForContext("Table", tableName)
                .Error(e, "Error Disbling Change Tracking");
            return false;
        }

        return true;
    }



    public static async Task<long> GetCurrentTrackingVersion(string connectionString)
    {
        await using var connection = new SqlConnection(connectionString);
        // This is the database-wide version of the last committed change-tracked transaction.
        return await connection.ExecuteScalarAsync<long>("SELECT CHANGE_TRACKING_CURRENT_VERSION()");
    }

    public static async Task<bool> IsDatabaseBeingModified(string connectionString)
    {
        await using var connection = new SqlConnection(connectionString);
        // Counts requests running ALTER INDEX, ALTER TABLE or RESTORE DATABASE, or any DBCC
        // command. The query has no database filter, so requests against any database on the
        // server count, and a single one makes the result true.
        var commands = await connection.ExecuteScalarAsync<int>(
            @"SELECT COUNT(*) FROM sys.dm_exec_requests WHERE command IN ('Alter Index', 'Alter Table', 'RESTORE DATABASE') OR command LIKE 'DBCC%';");
        return commands > 0;
    }

    public static async Task<IEnumerable<string>> CurrentlyTrackedTables(string connectionString)
    {
        await using var connection = new SqlConnection(connectionString);
        // OBJECT_NAME returns names without their schema, so tables with the same name in
        // different schemas give the same string.
        return await connection.QueryAsync<string>(
            "SELECT OBJECT_NAME(object_id) AS TableName FROM sys.change_tracking_tables");
    }

    public static async Task<IEnumerable<(string DependentTable, string ReferencedTable)>> TableDependencies(string connectionString)
    {
        await using var connection = new SqlConnection(connectionString);
        // Each row pairs a table that holds a foreign key with the table it references. Dapper
        // fills the tuple by column position, so Name goes to DependentTable and DependsOn to
        // ReferencedTable. DISTINCT collapses multi-column keys to one row. References to the
        // three named tables are left out. Rows are sorted by dependent table, then referenced
        // table.
        return await connection.QueryAsync<(string DependentTable, string ReferencedTable)>(
            @"
                SELECT DISTINCT
	                OBJECT_NAME(f.parent_object_id) AS [Name] ,
	                OBJECT_NAME(f.referenced_object_id) AS DependsOn
                FROM    
			                sys.foreign_keys AS f
                INNER JOIN	sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id
                INNER JOIN	sys.objects AS o ON o.OBJECT_ID = fc.referenced_object_id
                WHERE	OBJECT_NAME(f.referenced_object_id) <> 'MemberTable' 
                AND		OBJECT_NAME(f.referenced_object_id) <> 'TerminalTable' 
                AND		OBJECT_NAME(f.referenced_object_id) <> 'VenueTable'
                ORDER BY    [Name], DependsOn;
            ");
    }
}
