/*
 * Logs through Serilog's Debug only for the tenant held in ViewTenantId, or for every tenant once
 * ViewTenantId is set to null.
 */
using Serilog;

namespace Cloud.Sync.Core;

public static class ConsoleHelper
{
    public static int? ViewTenantId { get; set; } = int.MaxValue;
    
    public static int NamePadding { get; set; }

    public static void Debug(this ILogger logger, int tenantId, string message, params object[] args)
    {
        if (ViewTenantId == null || tenantId == ViewTenantId)
            logger.Debug(message, args);
    }
}
