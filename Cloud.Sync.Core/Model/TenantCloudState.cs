namespace Cloud.Sync.Core.Model;

/// <summary>
/// The cloud's view of one tenant's tables, as the onboarding server sends it.
/// </summary>
public class TenantCloudState
{
    public double CustomerNumber { get; set; }

    public string TenantName { get; set; } = string.Empty;

    public string TenantType { get; set; } = string.Empty;

    public List<TableCloudState> TableCloudStates { get; set; } = [];
}

public class TableCloudState
{
    public string TableName { get; set; } = string.Empty;

    public string SyncState { get; set; } = string.Empty;

    public string OnboardState { get; set; } = string.Empty;
}
