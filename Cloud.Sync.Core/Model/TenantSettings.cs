namespace Cloud.Sync.Core.Model;

/// <summary>
/// One configured tenant. The connection string is stored encrypted.
/// </summary>
public class TenantSettings
{
    public double CustomerNumber { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public string ConnectionString { get; set; } = string.Empty;

    public string Identity { get; set; } = string.Empty;

    public string SigningKey { get; set; } = string.Empty;

    public RabbitMQSettings? RabbitMQSettings { get; set; }
}
