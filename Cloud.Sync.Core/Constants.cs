/*
 * Groups the string constants used for tenant types, table sync states, onboarding states, secret
 * names, payload data types and a property context.
 */
namespace Cloud.Sync.Core;

public static class TenantType
{
    public const string BackOffice = "BackOffice";
    public const string TableTracking = "TableTracking";
}

public static class SyncState
{
    /// <summary>
    /// nameof makes each value equal its member name (Stopped is "Stopped"), so renaming a member
    /// changes the stored string.
    /// </summary>
    public const string Stopped = nameof(Stopped);
    public const string Syncing = nameof(Syncing);
    public const string SyncReady = nameof(SyncReady);
    public const string WaitingOnboard = nameof(WaitingOnboard);
}

public static class OnboardState
{
    public const string Onboarding = nameof(Onboarding);
    public const string Onboarded = nameof(Onboarded);
    /// <summary>
    /// Unlike its neighbours, the value is "Pending" rather than the member name.
    /// </summary>
    public const string PendingOnboard = "Pending";
    public const string Reonboard = nameof(Reonboard);
}

public static class Secrets
{
    public const string SignatureSchemeName = "Signature";

    public const string OnboardingSecret = "CloudOnboardingAccessKey";
    public const string RegistrationSecret = "CloudRegistrationAccessKey";
    public const string EncryptionKey = "cloudEncryptionKey";
}

public static class DataType
{
    public const string Changes = nameof(Changes);
    public const string Onboard = nameof(Onboard);
}

public static class PropertyContext
{
    public const string Table = nameof(Table);
}
