namespace Cloud.Sync.Core.Model;

/// <summary>
/// Broker settings; the user name and password are stored encrypted.
/// </summary>
public class RabbitMQSettings
{
    public string HostName { get; set; } = string.Empty;

    public string UserName { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string VirtualHost { get; set; } = string.Empty;

    public string ExchangeName { get; set; } = string.Empty;
}
