/*
 * Computes lower-bound keys for EJTable, EJItemsTable and EJMediaCardTable from a date cutoff.
 * GetOldestValidTransactionNumber turns the cutoff into a transaction number, and the other two
 * methods use that number to find the smallest item ID or media card ID from that transaction on.
 * Each query falls back to the table's highest value, then 0, and allows 120 seconds.
 */
using Dapper;
using Microsoft.Data.SqlClient;

namespace Cloud.Sync.Core.Repository;

public class EJRepository
{
    public static async Task<long> GetOldestValidTransactionNumber(string connectionString, DateTime cutoff)
    {
        await using var cnn = new SqlConnection(connectionString);
        // Rows dated exactly at the cutoff count. With transactions 10 (before the cutoff), 11 and
        // 12 (on or after it), the result is 11; with none on or after the cutoff, MAX gives 12;
        // an empty table gives 0.
        return await cnn.ExecuteScalarAsync<long>(@"
                SELECT COALESCE(
                (	SELECT		MIN(Transaction_Number) 
	                FROM		EJTable 
	                WHERE		Receipt_Date_Time >= @Cutoff),
                (	SELECT		MAX(Transaction_Number) 
	                FROM		EJTable),
	                0)
                ", new { Cutoff = cutoff }, commandTimeout: 120);
    }

    /// <summary>
    /// Smallest item id of the transaction passed in or of a later one. With none, falls back to
    /// the highest item id, then 0.
    /// </summary>
    public static async Task<long> GetOldestValidEJItemId(string connectionString, long oldestTransactionNumber)
    {
        await using var cnn = new SqlConnection(connectionString);
        return await cnn.ExecuteScalarAsync<long>(@"
                SELECT COALESCE(
                (	SELECT		MIN(ID) 
	                FROM		EJItemsTable 
	                WHERE		Transaction_Number >= @OldestTransactionNumber),
                (	SELECT		MAX(ID) 
	                FROM		EJItemsTable),
	                0)
                ", new { OldestTransactionNumber = oldestTransactionNumber }, commandTimeout: 120);
    }

    public static async Task<long> GetOldestValidEJMediaCardId(string connectionString, long oldestTransactionNumber)
    {
        await using var cnn = new SqlConnection(connectionString);
        // Card rows get their transaction number through the media row with the same ID. A card
        // with no matching media row is never the MIN, but it can still be the MAX fallback.
        return await cnn.ExecuteScalarAsync<long>(@"
                SELECT COALESCE(
                (	SELECT		MIN(EJMediaCardTable.ID)
                    FROM		EJMediaCardTable
                    INNER JOIN	EJMediaTable ON EJMediaCardTable.ID = EJMediaTable.ID
                    WHERE		EJMediaTable.Transaction_Number >= @OldestTransactionNumber),
                (	SELECT		MAX(ID) 
                    FROM EJMediaCardTable),
	                0)
                ", new { OldestTransactionNumber = oldestTransactionNumber }, commandTimeout: 120);
    }
}
