using System.Runtime.CompilerServices;
using Cloud.Sync.Core.Data;
using Microsoft.EntityFrameworkCore;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cloud.Sync.Tests;

/// <summary>
/// The state database sits beside Environment.ProcessPath, which under the test host is the
/// dotnet host: every test run points it at a fresh file in a temporary folder instead, which
/// the migration then creates.
/// </summary>
static class StateDatabase
{
    public static string Folder { get; } = Directory.CreateTempSubdirectory("cloudsync-tests-").FullName;

    [ModuleInitializer]
    internal static void UseTemporaryFile()
    {
        typeof(SyncContext).GetProperty(nameof(SyncContext.DbPath))!.SetValue(null, Path.Combine(Folder, SyncContext.DbName));
        using var context = new SyncContext();
        context.Database.Migrate();
    }
}
