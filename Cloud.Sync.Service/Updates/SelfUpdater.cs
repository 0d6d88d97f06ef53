/*
 * Checks in with a remote onboarding endpoint, sending the app version, the current settings and a
 * report on each tenant database, then applies whatever comes back. Tenant cloud states go to
 * CloudStateService, new settings overwrite appsettings.json next to the executable, and a version
 * update is downloaded and unzipped into an update folder beside it. CheckForUpdates returns true
 * when settings were written or an update was staged, and HostedSyncService treats that as a
 * restart request. RunUpdateProcess then writes and launches a batch file that stops the process
 * or Windows service, copies the staged files over the install folder, removes the update folder
 * and starts the program again.
 */
using Cloud.Sync.Core;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Model;
using Cloud.Sync.Core.Repository;
using Cloud.Sync.Core.Service;
using Microsoft.Extensions.Options;
using Serilog;
using System.Diagnostics;
using System.IO.Compression;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace Cloud.Sync.Service.Updates;

public class SelfUpdater
{
    private readonly CloudStateService _cloudStateService;
    private readonly HttpClient _client;
    private readonly IOptions<SyncOptions> _syncOptions;

    private readonly ILogger logger;

    private readonly string _serviceName;
    private readonly string _updatePath;
    private readonly string _settingsPath;

    /// <summary>
    /// Directory of the running executable. If ProcessPath has no directory this is empty, and the
    /// update and settings paths become relative to the working directory.
    /// </summary>
    private readonly static string _binPath = Path.GetDirectoryName(Environment.ProcessPath) ?? string.Empty;

    private readonly JsonSerializerOptions _serializerOptions;

    public SelfUpdater(CloudStateService cloudStateService, IOptions<SyncOptions> syncOptions)
    {
        _cloudStateService = cloudStateService;
        _syncOptions = syncOptions;

        logger = Log.ForContext<SelfUpdater>();
        // One client serves every check and download. The 15-minute pooled connection lifetime
        // makes long-lived connections reopen from time to time, so DNS changes are picked up.
        _client = new HttpClient(new SocketsHttpHandler
        {
            PooledConnectionLifetime = TimeSpan.FromMinutes(15),
        });

        _serviceName = ConfigurationExtensions.ServiceName;

        _updatePath = Path.Combine(_binPath, "SwiftCSS_Update");
        _settingsPath = Path.Combine(_binPath, "appsettings.json");

        _serializerOptions = new JsonSerializerOptions { WriteIndented = true };
    }

    /// <summary>
    /// Any exception, non-success status or null body ends in false, so a failed check never asks
    /// for a restart. The request message is disposed on every path.
    /// </summary>
    public async Task<bool> CheckForUpdates(CancellationToken stoppingToken)
    {
        HttpRequestMessage? requestMessage = null;
        try
        {
            logger.Debug("Sync Service checking for updates..");

            var request = new SyncCheckRequestV2
            {
                AppVersion = new Version(App.Version),
                CurrentSettings = _syncOptions.Value,
                DatabaseChecks = await GetTenantDatabaseChecks(),
            };

            requestMessage = BuildSyncCheckRequestMessage(request);
            using var responseMessage = await _client.SendAsync(requestMessage, stoppingToken);

            if (responseMessage.IsSuccessStatusCode)
            {
                var response = await responseMessage.Content.ReadFromJsonAsync<SyncCheckResponseV2>(stoppingToken);
                if (response is not null)
                {
                    bool needsRestartSettings = false;
                    bool needsRestartUpdate = false;

                    // An empty list leaves the cloud states that were set earlier in place.
                    if (response.TenantCloudStates.Count > 0)
                        _cloudStateService.Set(response.TenantCloudStates);

                    if (response.Settings is not null)
                        needsRestartSettings = await WriteNewSettings(response.Settings);

                    // Both settings and update are applied even when one of them already needs a
                    // restart, and either one returning true is enough.
                    if (response.VersionUpdate != null)
                        needsRestartUpdate = await GetAndPrepareUpdate(response.VersionUpdate);

                    return needsRestartSettings || needsRestartUpdate;
                }
            }
            else
            {
                logger.Warning("Check for updates was not successful. Status Code {statusCode}. URL {requestUri}", responseMessage.StatusCode, requestMessage.RequestUri);
            }
        }
        catch (Exception ex)
        {
            // RequestUri is null in this log entry when the failure came before the message was
            // built, for example while gathering tenant checks.
            logger.ForContext("Request", requestMessage?.RequestUri, false).Error(ex, "Error checking for updates");
        }
        finally
        {
            requestMessage?.Dispose();
        }

        return false;
    }

    /// <summary>
    /// Decrypts each configured tenant's connection string and queries that database for its
    /// region, version and reference number. A failure for any single tenant throws out to
    /// CheckForUpdates, which abandons the whole check.
    /// </summary>
    private async Task<IEnumerable<TenantCheckV2>> GetTenantDatabaseChecks()
    {
        List<TenantCheckV2> checks = [];

        foreach (var tenant in _syncOptions.Value!.TenantOptions!.Tenants)
        {
            var connectionString = EncryptionService.Decrypt(tenant.ConnectionString, Secrets.EncryptionKey);
            (int region, string tenantVersion) = await TenantRepository.GetRegionAndVersion(connectionString, tenant.Type);
            var trackingCode = await TenantRepository.GetDatabaseReferenceNumber(connectionString);

            tenantVersion = string.Join('.', tenantVersion ?? string.Empty, "0");

            var check = new TenantCheckV2
            {
                ConnectionString = connectionString,
                CustomerNumber = tenant.CustomerNumber,
                Name = tenant.Name,
                Type = tenant.Type,
                Version = new Version(tenantVersion),
                Region = (Region)region,
                TrackingCode = trackingCode,
                Identity = tenant.Identity,
                SigningKey = tenant.SigningKey,
                RabbitMQSettings = tenant.RabbitMQSettings
            };
            checks.Add(check);
        }

        return checks;
    }

    /// <summary>
    /// Serializes the request once and uses that same string for both the body and the signature
    /// headers, so the signed text matches what is sent.
    /// </summary>
    private HttpRequestMessage BuildSyncCheckRequestMessage(SyncCheckRequestV2 request)
    {
        var jsonPayload = JsonSerializer.Serialize(request);
        var resolvedOnboardURL = ResolveOnboardUrl(_syncOptions.Value?.UpdateOptions, request.AppVersion);
        // If the resolved base path contains the onboarding segment, the path is rebuilt under
        // that segment, otherwise it is replaced by the root API path. Scheme, host and port come
        // from the base URL either way.
        var builder = new UriBuilder(resolvedOnboardURL);

        // Update the path
        if (builder.Path.Contains("SwiftPOSOnboarding", StringComparison.OrdinalIgnoreCase))
            builder.Path = "SwiftPOSOnboarding/api/v2/sync/check";
        else
            builder.Path = "/api/v2/sync/check";

        var message = new HttpRequestMessage(HttpMethod.Post, builder.Uri)
        {
            Content = new StringContent(jsonPayload, Encoding.UTF8, "application/json")
        };

        return SignatureService.AddHeaders(message, jsonPayload, Secrets.OnboardingSecret);
    }

    /// <summary>
    /// Replaces the whole settings file with the server's copy. IOptions values don't reload, so
    /// the running process keeps its current settings until a restart, which is why true is
    /// returned.
    /// </summary>
    private async Task<bool> WriteNewSettings(SyncOptions settings)
    {
        try
        {
            var settingsJson = JsonSerializer.Serialize(settings, _serializerOptions);
            await File.WriteAllTextAsync(_settingsPath, settingsJson);

            return true;
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error writing new settings");
        }
        return false;
    }

    private async Task<bool> GetAndPrepareUpdate(VersionUpdate update)
    {
        try
        {
            // Check if update folder already exists from a recent failed attempt
            if (Directory.Exists(_updatePath))
            {
                // For example, a folder last written 4 minutes ago blocks the download and returns
                // false, while one written 11 minutes ago is deleted and the download is retried.
                // With checks every 100 seconds, the retry happens on the first check after the
                // 10-minute mark.
                var updateTime = Directory.GetLastWriteTime(_updatePath);
                if (DateTime.Now - updateTime < TimeSpan.FromMinutes(10))
                {
                    logger.Warning("Update folder exists and is recent ({updateTime}), skipping download to prevent restart loop. Will retry in 10 minutes.", updateTime);
                    return false;
                }
            }

            // No cancellation token is passed, so a download that is running continues even after
            // the service is asked to stop.
            using var responseMessage = await _client.GetAsync(update.URL);
            if (responseMessage.IsSuccessStatusCode)
            {
                await using var downloadStream = await responseMessage.Content.ReadAsStreamAsync();
                if (downloadStream is not null)
                {
                    // Delete any existing update folder first
                    if (Directory.Exists(_updatePath))
                        Directory.Delete(_updatePath, true);

                    Directory.CreateDirectory(_updatePath);

                    // Save the downloaded zip into the update folder
                    var zipFilePath = Path.Combine(_updatePath, update.FileName);
                    using (var fileStream = File.Create(zipFilePath))
                    {
                        await downloadStream.CopyToAsync(fileStream);
                    }

                    // Extract the contents of the zip into the update folder
                    using (var archive = ZipFile.OpenRead(zipFilePath))
                    {
                        archive.ExtractToDirectory(_updatePath, overwriteFiles: true);
                    }

                    // Remove the zip after extraction
                    if (File.Exists(zipFilePath))
                        File.Delete(zipFilePath);

                    // True is returned only after the files are fully extracted. A non-success
                    // status falls through to false without logging.
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error retrieving update zip file");
        }
        return false;
    }

    /// <summary>
    /// Writes the batch file into the install folder and launches it hidden through the shell. This
    /// method returns as soon as the batch has started, and the batch then stops this process
    /// itself.
    /// </summary>
    public void RunUpdateProcess()
    {
        try
        {
            var batchFilePath = Path.Combine(_binPath, "update.bat");
            var batchContent = CreateBatchFileContent();

            File.WriteAllText(batchFilePath, batchContent);

            var psi = new ProcessStartInfo
            {
                FileName = batchFilePath,
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true
            };

            Process.Start(psi);
            logger.Debug("Update process started via batch file");
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Failed to start update process");
        }
    }

    /// <summary>
    /// Interactive runs are ended by image name and relaunched from ProcessPath, while service runs
    /// are stopped and started by service name through sc. Both wait 5 seconds before copying so
    /// the old files can be released. xcopy /S includes subfolders, /Y overwrites without asking
    /// and /Q hides file names.
    /// </summary>
    private string CreateBatchFileContent()
    {
        var batchContent = new StringBuilder();
        batchContent.AppendLine("@echo off");

        if (Environment.UserInteractive)
        {
            batchContent.AppendLine($"echo Stopping {_serviceName} process...");
            batchContent.AppendLine($"taskkill /f /im \"{Path.GetFileName(Environment.ProcessPath)}\" >nul 2>&1");
            batchContent.AppendLine($"timeout /t 5 /nobreak > nul");

            batchContent.AppendLine();

            batchContent.AppendLine($"echo Copying update files...");
            batchContent.AppendLine($"xcopy \"{_updatePath}\" \"{_binPath}\" /S /Q /Y");

            batchContent.AppendLine();

            batchContent.AppendLine($"echo Cleaning up update folder...");
            batchContent.AppendLine($"rd \"{_updatePath}\" /S /Q");

            batchContent.AppendLine();

            batchContent.AppendLine($"echo Starting {_serviceName}...");
            batchContent.AppendLine($"start \"\" \"{Environment.ProcessPath}\"");
        }
        else
        {
            batchContent.AppendLine($"echo Stopping {_serviceName} service...");
            batchContent.AppendLine($"sc stop {_serviceName}");
            batchContent.AppendLine($"timeout /t 5 /nobreak > nul");

            batchContent.AppendLine();

            batchContent.AppendLine($"echo Copying update files...");
            batchContent.AppendLine($"xcopy \"{_updatePath}\" \"{_binPath}\" /S /Q /Y");

            batchContent.AppendLine();

            batchContent.AppendLine($"echo Cleaning up update folder...");
            batchContent.AppendLine($"rd \"{_updatePath}\" /S /Q");

            batchContent.AppendLine();

            batchContent.AppendLine($"echo Starting {_serviceName} service...");
            batchContent.AppendLine($"sc start {_serviceName}");
        }

        batchContent.AppendLine();
        batchContent.AppendLine($"echo Update complete.");
        // %~f0 expands to the batch file's own full path, so the script deletes itself as its last
        // step.
        batchContent.AppendLine("del \"%~f0\"");

        return batchContent.ToString();
    }
    
    /// <summary>
    /// A configured OnboardURL always wins. Otherwise the built-in address is picked by major
    /// version, so 2.9 gets the first fallback and 3.0 the second. The first fallback includes the
    /// onboarding path segment, which BuildSyncCheckRequestMessage keeps as its path prefix.
    /// </summary>
    private static string ResolveOnboardUrl(UpdateOptions? updateOptions, Version appVersion)
    {
        if (!string.IsNullOrWhiteSpace(updateOptions?.OnboardURL))
            return updateOptions.OnboardURL;
        
        if (appVersion.Major < 3)
            return "https://test.venue.example/SwiftPOSOnboarding";

        return "https://onboarding.example";
    }
}

/// <summary>
/// Body of the check POST. It is serialized with default System.Text.Json options, so property
/// names are sent in PascalCase.
/// </summary>
public class SyncCheckRequestV2
{
    public required Version AppVersion { get; set; }
    public SyncOptions? CurrentSettings { get; set; }
    public IEnumerable<TenantCheckV2> DatabaseChecks { get; set; } = Array.Empty<TenantCheckV2>();
    public bool AddConnections { get; set; }
}

/// <summary>
/// Read through ReadFromJsonAsync, which matches names without regard to case. Fields that are
/// missing keep these defaults, so an absent state list is empty and an absent update or settings
/// value is null.
/// </summary>
public class SyncCheckResponseV2
{
    public List<TenantCloudState> TenantCloudStates { get; set; } = [];
    public VersionUpdate? VersionUpdate { get; set; }
    public SyncOptions? Settings { get; set; }
}

/// <summary>
/// URL is fetched with a GET, and FileName is the name the zip is saved under inside the update
/// folder.
/// </summary>
public class VersionUpdate
{
    public string URL { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
}
