/*
 * Groups the update, tenant and RabbitMQ settings, and all three are required, so every
 * initializer must set them.
 */
using Cloud.Sync.Core.Model;

namespace Cloud.Sync.Service;

public class SyncOptions
{
    public required UpdateOptions UpdateOptions { get; set; }
    public required TenantOptions TenantOptions { get; set; }
    [Obsolete]
    public required RabbitMQSettings RabbitMQOptions { get; set; }
}
