/*
 * Publishes one tenant's staged sync payloads to a RabbitMQ exchange with publisher confirms and
 * reports which ones the broker acknowledged. Setup must run once first: it opens the connection,
 * puts the channel in confirm mode and hooks the ack and nack handlers. Publish sends a batch and
 * records each message under its expected delivery tag in a shared map. It waits for confirms
 * while the ack handler marks entries confirmed, then returns the results and clears the map. Each
 * message carries tenant headers and an HMAC signature.
 */
using Cloud.Sync.Core.Data;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Model;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using Serilog;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace Cloud.Sync.Core.Service;

public class MessageService
{
	private Tenant Tenant { get; }
	public ILogger logger;

	private readonly RabbitMQSettings _settings;

    public MessageService(Tenant tenant)
	{
		Tenant = tenant;
		logger = Log.ForContext<MessageService>().ForContext(tenant);

		_settings = Tenant.RabbitMQSettings;
        _outgoingMessages = [];
	}

	private string RoutingKey => Tenant.CustomerNumber;

    #region Message publishing

    /// <summary> Current table being processed (used for logging) </summary>
    private string CurrentTableName { get; set; } = string.Empty;

    private IConnection _connection = null!;
	private IModel _channel = null!;

	/// <summary>
	/// If Publish runs before this, the channel is still null; that throws inside Publish's try, is
	/// logged, and an empty list is returned.
	/// </summary>
	public void Setup()
	{
		var factory = new ConnectionFactory
		{
			Uri = new Uri("amqps://" + _settings.HostName),
			UserName = EncryptionService.Decrypt(_settings.UserName, Secrets.EncryptionKey),
			Password = EncryptionService.Decrypt(_settings.Password, Secrets.EncryptionKey),
			VirtualHost = _settings.VirtualHost,
			AutomaticRecoveryEnabled = true
		};

		_connection = factory.CreateConnection();
		_channel = _connection.CreateModel();
        // Confirm mode makes the broker ack or nack each publish, numbered from NextPublishSeqNo,
        // which Publish relies on.
        _channel.ConfirmSelect();

        _channel.BasicAcks += (sender, ea) => HandleBasicAck(ea.DeliveryTag, ea.Multiple);
		_channel.BasicNacks += (sender, ea) => HandleBasicNack(ea.DeliveryTag, ea.Multiple);
	}

	private readonly ConcurrentDictionary<ulong, PublishResult> _outgoingMessages;

	public List<PublishResult> Publish(List<SyncStaging> stagingBatch, int totalPages, string entityName)
	{
		CurrentTableName = entityName;
		logger = logger.ForContext("Table", CurrentTableName);
        try
        {
            var queueBatch = _channel.CreateBasicPublishBatch();

            // Get the next publish sequence number before publishing
            var sequenceNumber = _channel.NextPublishSeqNo;

            // Publish data batch
            foreach (var staging in stagingBatch)
            {
                // Calculate the delivery tag for this message (sequential from nextPublishSeqNo)
                var deliveryTag = sequenceNumber++;

                // With NextPublishSeqNo 5 and three stagings, tags 5, 6 and 7 are recorded,
                // matching the numbers the broker confirms in publish order.
                var properties = BuildMessageProps(staging, totalPages);
                var payload = new ReadOnlyMemory<byte>(staging.Payload);

                // Mandatory is true, so the broker returns a message it cannot route instead of
                // dropping it.
                queueBatch.Add(_settings.ExchangeName, RoutingKey, true, properties, payload);

                // Track this message with its delivery tag
                _outgoingMessages.TryAdd(deliveryTag, new PublishResult(staging.Id));
            }

            // Publish the batch
            queueBatch.Publish();

			// Wait for confirms with timeout
			if (!_channel.WaitForConfirms(TimeSpan.FromSeconds(150)))
            {
                // Entries still unconfirmed keep Confirmed false in the returned list, so the
                // caller can tell which messages failed.
                logger.Warning($"Messages not confirmed for {CurrentTableName}");
            }

			// The list is copied before the finally block clears the map, so the caller keeps the
			// results; acks arriving after the clear find no entry.
			return [.. _outgoingMessages.Values];
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"Failed to publish messages for {CurrentTableName}");
			return [.. _outgoingMessages.Values];
        }
        finally
        {
            _outgoingMessages.Clear();
			CurrentTableName = string.Empty;
		}
	}

    /// <summary> Build message properties with entity type and metadata </summary>
    private IBasicProperties BuildMessageProps(SyncStaging staging, int totalPages)
    {
        var properties = _channel.CreateBasicProperties();
        properties.Type = staging.TableName;
        properties.ContentEncoding = "gzip";
        properties.ContentType = "application/json";
        // double.Parse throws on a non-numeric customer number; inside Publish that is caught and
        // logged.
        properties.Headers = new Dictionary<string, object>
        {
            { "AppVersion", App.Version },
            { "CustomerNumber", double.Parse(Tenant.CustomerNumber) },
            { "DatabaseReference", Tenant.DatabaseReference },
            { "DataType", staging.DataType },
            { "EntityType", staging.TableName },
            { "Identity", Tenant.Identity },
            { "Pages", totalPages },
            { "PageIndex", staging.PublishPage },
            { "PublishedAt", DateTime.UtcNow.Ticks },
            { "Signature", ComputeSignature(staging.Payload) },
            { "TenantType", Tenant.Type }
        };
        return properties;
    }

	/// <summary>
	/// HMAC-SHA256 with the base64-decoded signing key, over the 8-byte double of the customer
	/// number in machine byte order, then the UTF-8 database reference, then the packed payload,
	/// returned as lowercase hex; a receiver must rebuild the same bytes to check it.
	/// </summary>
	private string ComputeSignature(byte[] packedPayload)
	{
		byte[] keyBytes = Convert.FromBase64String(Tenant.SigningKey);
		using var hmac = new HMACSHA256(keyBytes);
		using var ms = new MemoryStream();

		ms.Write(BitConverter.GetBytes(double.Parse(Tenant.CustomerNumber)));
		ms.Write(Encoding.UTF8.GetBytes(Tenant.DatabaseReference));
		ms.Write(packedPayload);

		var hash = hmac.ComputeHash(ms.ToArray());
		return BitConverter.ToString(hash).Replace("-", "").ToLower();
	}

	/// <summary>
	/// With multiple set, the broker confirms every tag up to and including deliveryTag, e.g. an
	/// ack for 7 marks 5, 6 and 7; entries are changed in place, so the objects Publish returns
	/// carry the flag.
	/// </summary>
	private void HandleBasicAck(ulong deliveryTag, bool multiple)
	{
		if (multiple)
		{
			var relevantKeys = _outgoingMessages.Keys.Where(k => k <= deliveryTag).ToList();
			foreach (var key in relevantKeys)
			{
				if (_outgoingMessages.TryGetValue(key, out var pubResult))
					pubResult.Confirmed = true;
			}
		}
		else
		{
			if (_outgoingMessages.TryGetValue(deliveryTag, out var pubResult))
				pubResult.Confirmed = true;
		}
	}

	/// <summary>
	/// Nacks only log; the matching entries stay unconfirmed.
	/// </summary>
	private void HandleBasicNack(ulong deliveryTag, bool multiple)
	{
		if (multiple) logger.Warning($"Messages for {CurrentTableName} were nack-ed.");
		else logger.Warning($"Message for {CurrentTableName} was nack-ed.");
	}
	#endregion
}
