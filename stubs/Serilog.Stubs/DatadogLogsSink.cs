// Stand-in for the Serilog.Sinks.Datadog.Logs package and the hosted log service behind it,
// which can't be had here. Nothing leaves the machine: each event at or above the level becomes
// the JSON record that service takes, appended one a line to datadog-logs.jsonl beside the
// executable.
using System.Text.Json;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog;

public static class DatadogLogsLoggerConfigurationExtensions
{
    public static LoggerConfiguration DatadogLogs(this LoggerSinkConfiguration sinkConfiguration, string apiKey,
        string? source = null, string? service = null, string? host = null, string[]? tags = null,
        LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum)
    {
        var path = Path.Combine(Path.GetDirectoryName(Environment.ProcessPath) ?? ".", "datadog-logs.jsonl");
        return sinkConfiguration.Sink(new DatadogLogsSink(path, source, service, host ?? Environment.MachineName, string.Join(',', tags ?? [])), restrictedToMinimumLevel);
    }

    private sealed class DatadogLogsSink(string path, string? source, string? service, string host, string tags) : ILogEventSink
    {
        private readonly object _lock = new();

        public void Emit(LogEvent logEvent)
        {
            var record = new Dictionary<string, string?>
            {
                ["message"] = logEvent.RenderMessage() + (logEvent.Exception is null ? "" : Environment.NewLine + logEvent.Exception),
                ["status"] = logEvent.Level.ToString(),
                ["ddsource"] = source,
                ["service"] = service,
                ["host"] = host,
                ["ddtags"] = tags,
            };
            lock (_lock)
                File.AppendAllText(path, JsonSerializer.Serialize(record) + Environment.NewLine);
        }
    }
}
