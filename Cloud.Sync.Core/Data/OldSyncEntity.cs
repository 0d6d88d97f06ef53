/*
 * Entity that SyncContext keys on Tenant plus Name, holding an optional sync version and
 * last-change time.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Cloud.Sync.Core.Data
{
    public class OldSyncEntity
    {
        public string Tenant { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public long? SyncVersion { get; set; }

        public DateTime? LastChanged { get; set; }
    }
}
