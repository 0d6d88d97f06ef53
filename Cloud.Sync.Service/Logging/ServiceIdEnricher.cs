/*
 * A Serilog enricher that adds a ServiceId property, taken from Config.ServiceId, to every log
 * event that doesn't already have one.
 */
using Cloud.Sync.Core;
using Serilog.Core;
using Serilog.Events;

namespace Cloud.Sync.Service.Logging;

public sealed class ServiceIdEnricher : ILogEventEnricher
{
    private const string ServiceIdPropertyName = "ServiceId";

    private LogEventProperty? _cachedProperty;

    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        // The property is built on the first event and then reused for all later events.
        _cachedProperty ??= propertyFactory.CreateProperty(ServiceIdPropertyName, Config.ServiceId);

        logEvent.AddPropertyIfAbsent(_cachedProperty);
    }
}
