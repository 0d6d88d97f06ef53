/*
 * Configuration row whose only column, ServiceId, SyncContext makes the primary key.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Cloud.Sync.Core.Data;

public class SyncConfig
{
    public Guid ServiceId { get; set; }
}
