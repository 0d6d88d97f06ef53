using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;

namespace Cloud.Sync.Tests;

/// <summary>
/// Starts the built onboarding stand-in, and the built service from a copy of its own output
/// folder, so that what the service writes beside its executable stays in a temporary folder.
/// </summary>
sealed class Processes : IDisposable
{
    /// <summary>
    /// Five levels up from the test's output folder is taken as the repository root, the folder
    /// that holds stubs and Cloud.Sync.Service.
    /// </summary>
    private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", ".."));
    /// <summary>
    /// The output path relative to the test project folder (three levels up), such as
    /// bin/&lt;configuration&gt;/&lt;framework&gt;, so the sibling projects are looked up in the
    /// matching build output.
    /// </summary>
    private static readonly string Output = Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "..", "..", ".."), AppContext.BaseDirectory);
    private readonly List<Process> _started = [];

    public string Folder { get; } = Directory.CreateTempSubdirectory("cloudsync-run-").FullName;
    public string Site => Path.Combine(Folder, "site");
    public string ServiceFolder => Path.Combine(Folder, "service");
    public int Port { get; } = FreePort();
    public string Url => $"http://127.0.0.1:{Port}";

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The onboarding stand-in on this run's port, answering with the given response.</summary>
    public async Task StartOnboarding(object response, string? secret = null)
    {
        Directory.CreateDirectory(Path.Combine(Site, "updates"));
        await File.WriteAllTextAsync(Path.Combine(Site, "response.json"), JsonSerializer.Serialize(response));
        // The port and site folder are always passed; the secret is added as a third argument only
        // when one is given.
        Start(Path.Combine(Root, "stubs", "OnboardingStandIn", Output, "OnboardingStandIn"), [Port.ToString(), Site, .. secret is null ? Array.Empty<string>() : [secret]]);
        for (var i = 0; i < 100; i++)
        {
            try { using var client = new TcpClient(); await client.ConnectAsync(IPAddress.Loopback, Port); return; }
            catch (SocketException) { await Task.Delay(100); }
        }
        throw new TimeoutException("onboarding stand-in did not start");
    }

    /// <summary>
    /// Runs the built service from a copy of its folder until a line holding the text is logged
    /// and then, if given, until done answers true.
    /// </summary>
    public async Task<string> RunServiceUntil(object settings, string text, Func<Task<bool>>? done = null)
    {
        // The service is copied only on an instance's first run, so a second run in the same test
        // starts from whatever the first one left there, such as a downloaded update.
        if (!Directory.Exists(ServiceFolder))
            foreach (var file in Directory.EnumerateFiles(Path.Combine(Root, "Cloud.Sync.Service", Output), "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(ServiceFolder, Path.GetRelativePath(Path.Combine(Root, "Cloud.Sync.Service", Output), file));
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                File.Copy(file, target);
            }
        // appsettings.json is overwritten on every run, replacing the copied one.
        await File.WriteAllTextAsync(Path.Combine(ServiceFolder, "appsettings.json"), JsonSerializer.Serialize(settings));
        // RunContinuationsAsynchronously stops the awaiting test from resuming on the
        // output-reading thread inside the line callback.
        var found = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        var log = new System.Text.StringBuilder();
        var service = Start(Path.Combine(ServiceFolder, "Cloud.Sync.Service"), [], line =>
        {
            // Output and error lines arrive on separate threads, so every append to and read of
            // the log takes the lock.
            lock (log) log.AppendLine(line);
            if (line.Contains(text)) found.TrySetResult(line);
        });
        try
        {
            // WaitAsync throws TimeoutException after 60 seconds if no matching line appears; the
            // catch below replaces it with one that carries the log.
            await found.Task.WaitAsync(TimeSpan.FromSeconds(60));
            // When done is given, it is polled every 500 ms; after 120 failed checks (about 60
            // seconds) the run fails with the log.
            for (var waited = 0; done != null && !await done(); waited++)
            {
                if (waited == 120) lock (log) throw new TimeoutException($"'{text}' was logged, but the run never got done:\n{log}");
                await Task.Delay(500);
            }
            // A further half second lets trailing output reach the log before it is returned.
            await Task.Delay(500);
            lock (log) return log.ToString();
        }
        catch (TimeoutException) when (!found.Task.IsCompleted)
        {
            // Reached only when the text was never logged; the done timeout, thrown after the text
            // appeared, fails the filter and propagates unchanged.
            lock (log) throw new TimeoutException($"'{text}' was not logged:\n{log}");
        }
        finally
        {
            // Kill(true) ends the whole process tree whatever the outcome, and the wait lets it
            // exit before the test reads the folder or starts another run.
            service.Kill(true);
            await service.WaitForExitAsync();
        }
    }

    private Process Start(string file, string[] args, Action<string>? onLine = null)
    {
        // The working directory is the executable's own folder, so relative paths the program uses
        // resolve there.
        var info = new ProcessStartInfo(file) { RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true, WorkingDirectory = Path.GetDirectoryName(file)! };
        foreach (var arg in args) info.ArgumentList.Add(arg);
        var process = Process.Start(info)!;
        // A null Data marks the end of the stream and is skipped; without onLine the output is
        // still read, so the child's pipes keep draining.
        process.OutputDataReceived += (_, e) => { if (e.Data != null) onLine?.Invoke(e.Data); };
        process.ErrorDataReceived += (_, e) => { if (e.Data != null) onLine?.Invoke(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        _started.Add(process);
        return process;
    }

    public void Dispose()
    {
        // Only processes still running are killed; the temporary folder is left on disk.
        foreach (var process in _started.Where(p => !p.HasExited)) process.Kill(true);
    }
}
