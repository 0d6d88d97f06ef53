namespace Cloud.Sync.Core.Model;

/// <summary>
/// What the update check reports of one tenant and its database.
/// </summary>
public class TenantCheckV2
{
    public string ConnectionString { get; set; } = string.Empty;

    public double CustomerNumber { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public Version? Version { get; set; }

    public Region Region { get; set; }

    public string TrackingCode { get; set; } = string.Empty;

    public string Identity { get; set; } = string.Empty;

    public string SigningKey { get; set; } = string.Empty;

    public RabbitMQSettings? RabbitMQSettings { get; set; }
}
