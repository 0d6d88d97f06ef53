// Stand-in for the Serilog.Enrichers.AssemblyName package, which no registry here serves: only
// the member the service calls. Adds the entry assembly's version to every event.
using System.Reflection;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog;

public static class AssemblyVersionLoggerConfigurationExtensions
{
    public static LoggerConfiguration WithAssemblyVersion(this LoggerEnrichmentConfiguration enrichmentConfiguration, bool useInformationalVersion = false)
    {
        var assembly = Assembly.GetEntryAssembly();
        var version = useInformationalVersion
            ? assembly?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
            : assembly?.GetName().Version?.ToString();
        return enrichmentConfiguration.With(new AssemblyVersionEnricher(version ?? string.Empty));
    }

    private sealed class AssemblyVersionEnricher(string version) : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory) =>
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("AssemblyVersion", version));
    }
}
