/*
 * Maps a tenant type and a table name to a sync rate, using one fixed table for each known tenant
 * type.
 */
namespace Cloud.Sync.Core.Helpers;

public static class Defaults
{
    public  static Dictionary<string, int> SyncRatesBackOffice { get; } = new()
    {
        { "EJCanceledItemsTable", 3 },
        { "EJItemsTable", 3 },
        { "EJItemsExtraTable", 3 },
        { "EJTable", 3 },
        { "EJTableExtraTable", 3 },
        { "EJTaxTable", 3 },
        { "EJMediaTable", 3 },
        { "EJStringTable", 3 },
        { "LocationStkTable", 10 },
        { "MemberTable", 600 },
        { "TerminalTable", 100 },
        { "VenueTable", 100 }
    };
    public  static Dictionary<string, int> SyncRatesTableTracking { get; } = new()
    {
        { "TouchTables", 3 },
        { "ProductTable", 3 }
    };

    /// <summary>
    /// A listed table gets its listed rate, an unlisted table of a known type gets 20, and any
    /// other tenant type gets 1. For example, BackOffice with MemberTable gives 600, TableTracking
    /// with MemberTable gives 20, and an unknown type gives 1. Keys match case-sensitively.
    /// </summary>
    public static int SyncRate(string tenantType, string tableName)
    {
        return tenantType switch
        {
            TenantType.BackOffice => SyncRatesBackOffice.TryGetValue(tableName, out var rate) ? rate : 20,
            TenantType.TableTracking => SyncRatesTableTracking.TryGetValue(tableName, out var rate) ? rate : 20,
            _ => 1
        };
    }
}
