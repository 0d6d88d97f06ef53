using System.Reflection;

namespace Cloud.Sync.Core.Helpers;

public static class App
{
    public static Version GetApplicationVersion() {
        return Assembly.GetEntryAssembly().GetName().Version ?? new Version(0, 0, 0 ,0);
    }

    public static string Version { get; } = GetApplicationVersion().ToString();
}
