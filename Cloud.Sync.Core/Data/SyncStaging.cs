/*
 * Staged payload row linked to a SyncTable by TableId, carrying bytes with the table name, data
 * type, batch, publish page, row count and latest sync version.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cloud.Sync.Core.Data;

public class SyncStaging
{
    public long Id { get; set; }

    public int TableId { get; set; }

    [Required]
    public required string TableName { get; set; }

    [Required]
    public required string DataType { get; set; }

    public int Batch { get; set; }

    public int PublishPage { get; set; }
    
    public long LatestSyncVersion { get; set; }
    
    public int RowCount { get; set; }
    
    public SyncTable? Table { get; set; }

    /// <summary>
    /// Defaults to an empty array so the required column is not null when unset.
    /// </summary>
    [Required]
    public byte[] Payload { get; set; } = Array.Empty<byte>();
}
