// Stand-in for the Serilog.Sinks.EventLog package, which no registry here serves: only the
// member the service calls. Each event is rendered with the output template and written to the
// Windows event log through System.Diagnostics.EventLog.
using System.Diagnostics;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;

namespace Serilog;

public static class EventLogLoggerConfigurationExtensions
{
    public static LoggerConfiguration EventLog(this LoggerSinkConfiguration sinkConfiguration, string source,
        string? logName = null, string machineName = ".", bool manageEventSource = false,
        string outputTemplate = "{Message}{NewLine}{Exception}",
        LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum)
    {
        var log = logName ?? "Application";
        if (manageEventSource && !System.Diagnostics.EventLog.SourceExists(source, machineName))
            System.Diagnostics.EventLog.CreateEventSource(new EventSourceCreationData(source, log) { MachineName = machineName });

        var eventLog = new System.Diagnostics.EventLog(log, machineName, source);
        return sinkConfiguration.Sink(new EventLogSink(eventLog, new MessageTemplateTextFormatter(outputTemplate)), restrictedToMinimumLevel);
    }

    private sealed class EventLogSink(System.Diagnostics.EventLog eventLog, MessageTemplateTextFormatter formatter) : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            using var writer = new StringWriter();
            formatter.Format(logEvent, writer);
            var type = logEvent.Level switch
            {
                >= LogEventLevel.Error => EventLogEntryType.Error,
                LogEventLevel.Warning => EventLogEntryType.Warning,
                _ => EventLogEntryType.Information
            };
            // Entries are written with event ID 0 in this stub, unlike the Serilog sink, which by
            // default derives an event ID by hashing the message template.
            eventLog.WriteEntry(writer.ToString(), type);
        }
    }
}
