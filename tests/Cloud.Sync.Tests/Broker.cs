/*
 * Gives a test its own queue on the broker, bound to the tenants' exchange under one routing key,
 * so that whatever is published under that key can be drained and checked afterwards. Listen opens
 * the connection and channel and binds the queue. Read then takes everything queued so far without
 * blocking. Dispose closes the channel before the connection.
 */
using System.Text;
using RabbitMQ.Client;

namespace Cloud.Sync.Tests;

/// <summary>A queue of the test's own on the broker that stubs/up.sh starts, bound to the tenants' exchange.</summary>
sealed class Broker : IDisposable
{
    private readonly IConnection _connection;
    private readonly IModel _channel;
    private readonly string _queue;

    private Broker(string routingKey)
    {
        var settings = Tenants.Broker;
        _connection = new ConnectionFactory
        {
            Uri = new Uri("amqps://" + settings.HostName),
            UserName = Cloud.Sync.Core.Service.EncryptionService.Decrypt(settings.UserName, "cloudEncryptionKey"),
            Password = Cloud.Sync.Core.Service.EncryptionService.Decrypt(settings.Password, "cloudEncryptionKey"),
            VirtualHost = settings.VirtualHost
        }.CreateConnection();
        _channel = _connection.CreateModel();
        // QueueDeclare with no arguments lets the broker name the queue, so every Broker gets a
        // queue of its own, exclusive to this connection.
        _queue = _channel.QueueDeclare().QueueName;
        // Binding happens in the constructor, so only messages published after Listen returns
        // reach this queue.
        _channel.QueueBind(_queue, settings.ExchangeName, routingKey);
    }

    public static Broker Listen(string routingKey) => new(routingKey);

    public record Message(string Type, string DataType, IDictionary<string, object> Headers, byte[] Body);

    public List<Message> Read()
    {
        var messages = new List<Message>();
        // BasicGet with autoAck true removes each message as it is read and returns null once the
        // queue is empty, which ends the loop; a later Read sees only messages that arrived since.
        while (_channel.BasicGet(_queue, true) is { } m)
            messages.Add(new Message(m.BasicProperties.Type, Encoding.UTF8.GetString((byte[])m.BasicProperties.Headers["DataType"]), m.BasicProperties.Headers, m.Body.ToArray()));
        return messages;
    }

    public void Dispose()
    {
        _channel.Dispose();
        _connection.Dispose();
    }
}
