/*
 * Syncs a tenant's images with an S3 bucket. UploadDelete gets a region and bucket name from an
 * onboarding service, which are cached per customer number for 30 minutes. It then sends all
 * deletes at once and waits for them. Next it lists the bucket under the tenant's images prefix
 * and starts uploads only for images that are new or whose MD5 differs from the stored ETag.
 * Object keys are the customer number, "/images/" and the image name. Results are only counted for
 * debug logging.
 */
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Cloud.Sync.Core.Helpers;
using Cloud.Sync.Core.Model;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using MimeDetective;
using MimeDetective.Definitions;
using MimeDetective.Engine;
using Serilog;
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;

namespace Cloud.Sync.Core.Service;

public class ImageS3SyncService(Tenant tenant, IOptions<SyncOptions> syncOptions, IMemoryCache memoryCache)
{
    private Tenant Tenant { get; } = tenant;
    public ILogger logger = Log.ForContext<ImageS3SyncService>().ForContext(tenant);
    private IOptions<SyncOptions> SyncOptions { get; } = syncOptions;
    private IMemoryCache MemoryCache { get; } = memoryCache;

    /// <summary>
    /// The client lives as long as this instance; pooled connections are replaced every 15 minutes,
    /// so a long-lived client still picks up DNS changes.
    /// </summary>
    readonly HttpClient _client = new(new SocketsHttpHandler
    {
        PooledConnectionLifetime = TimeSpan.FromMinutes(15)
    });

    public async Task UploadDelete(IEnumerable<string> deletes, IEnumerable<(string Name, byte[] Data)> uploads)
    {
        var response = await FetchCredentials();
        // No content from the credentials service means nothing is deleted or uploaded; an error
        // status instead throws out of this method.
        if (response == null) return;

        var region = RegionEndpoint.GetBySystemName(response.Region);
        // Only the region and bucket name of the response are used here; the client is disposed
        // when the method returns, after every request has been awaited.
        using var s3Client = new AmazonS3Client(region);

        var prefix = $"{Tenant.CustomerNumber}/images/";
        var deleteTasks = BuildDeleteTasks(s3Client, response.BucketName, prefix, deletes);
        // The deletes finish before the bucket listing in BuildUploadTasks, so a name that is both
        // deleted and uploaded is no longer listed and is uploaded again.
        var deleteds = await Task.WhenAll(deleteTasks);
        var uploadTasks = await BuildUploadTasks(s3Client, response.BucketName, prefix, uploads);

        var uploadeds = await Task.WhenAll(uploadTasks);

        // A successful DeleteObject answers 204 No Content and a successful PutObject answers 200
        // OK; other results are only left out of the counts.
        var deleteSuccess = deleteds.Where(d => d.HttpStatusCode == HttpStatusCode.NoContent);
        var uploadSuccess = uploadeds.Where(u => u.HttpStatusCode == HttpStatusCode.OK);

        if (deleteSuccess.Any()) logger.Debug(Tenant.Id, "{TenantName} | Deleted {imageCount} images from cloud", Tenant.Name, deleteSuccess.Count());
        if (uploadSuccess.Any()) logger.Debug(Tenant.Id, "{TenantName} | Uploaded {imageCount} images from cloud", Tenant.Name, uploadSuccess.Count());
    }

    /// <summary>
    /// Null results are not cached, so the service is asked again on the next sync; a cached entry
    /// expires 30 minutes after it was stored, however often it is read.
    /// </summary>
    private async Task<AssetUploadCredentialsResponse?> FetchCredentials()
    {
        var cacheKey = "aws-credentials-" + Tenant.CustomerNumber;

        if (MemoryCache.TryGetValue(cacheKey, out AssetUploadCredentialsResponse? cachedCredentials))
        {
            return cachedCredentials;
        }

        var credentialResponse = await FetchCredentialsFromService();

        if (credentialResponse != null)
        {
            MemoryCache.Set(cacheKey, credentialResponse, TimeSpan.FromMinutes(30));
        }

        return credentialResponse;
    }

    private async Task<AssetUploadCredentialsResponse?> FetchCredentialsFromService()
    {
        var onboardUri = new UriBuilder(SyncOptions.Value.UpdateOptions.OnboardURL);
        // Only the "ValreDorOnboarding/" segment of the configured path is kept. Any other path is
        // dropped, so the API path always starts at the root.
        onboardUri.Path = onboardUri.Path.Contains("ValreDorOnboarding", StringComparison.OrdinalIgnoreCase) ? "ValreDorOnboarding/" : string.Empty;
        onboardUri.Path += $"api/assets/credentials/{Tenant.CustomerNumber}";

        HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Get, onboardUri.Uri).AddHeaders("", Secrets.OnboardingSecret);
        var response = await _client.SendAsync(message);

        response.EnsureSuccessStatusCode();

        // An empty body yields null; a missing Content-Length, as in a chunked reply, is not 0 and
        // goes on to JSON parsing.
        if (response.Content.Headers.ContentLength == 0) return null;
        return await response.Content.ReadFromJsonAsync<AssetUploadCredentialsResponse>();
    }

    /// <summary>
    /// Pages through ListObjectsV2 until IsTruncated is no longer true, mapping each key with the
    /// prefix cut off to its ETag without quotes; e.g. key "123/images/a.png" with prefix
    /// "123/images/" gives the entry "a.png".
    /// </summary>
    public static async Task<Dictionary<string, string>> GetAllObjectKeysAsync(AmazonS3Client s3client, string bucketName, string prefix)
    {
        var keys = new Dictionary<string, string>();
        string? continuationToken = null;

        do
        {
            var request = new ListObjectsV2Request { BucketName = bucketName, Prefix = prefix, ContinuationToken = continuationToken };
            var response = await s3client.ListObjectsV2Async(request);

            foreach (var s3Object in response.S3Objects ?? [])
            {
                var objectName = s3Object.Key[prefix.Length..];
                var etag = s3Object.ETag.Trim('"');
                keys[objectName] = etag;
            }

            continuationToken = response.IsTruncated == true ? response.NextContinuationToken : null;

        } while (continuationToken != null);

        return keys;
    }

    private static List<Task<DeleteObjectResponse>> BuildDeleteTasks(AmazonS3Client s3Client, string bucketName, string prefix, IEnumerable<string> deletes)
    {
        List<Task<DeleteObjectResponse>> list = [];
        foreach (var delete in deletes)
        {
            var deleteObjectRequest = new DeleteObjectRequest { BucketName = bucketName, Key = prefix + delete };
            // The request starts here; UploadDelete awaits the whole list.
            list.Add(s3Client.DeleteObjectAsync(deleteObjectRequest));
        }
        return list;
    }

    private static async Task<List<Task<PutObjectResponse>>> BuildUploadTasks(AmazonS3Client s3Client, string bucketName, string prefix, IEnumerable<(string Name, byte[] Data)> uploads)
    {
        List<Task<PutObjectResponse>> uploadTasks = [];
        var existingImages = await GetAllObjectKeysAsync(s3Client, bucketName, prefix);
        // The inspector only knows image definitions, so non-image data gets no match and falls
        // back to application/octet-stream.
        var mimeInspector = new ContentInspectorBuilder { Definitions = DefaultDefinitions.FileTypes.Images.All() }.Build();

        foreach (var (Name, Data) in uploads)
        {
            if (Data.Length > 16777216) continue; // ignore images bigger than 16MB

            // Skip already uploaded images
            if (existingImages.TryGetValue(Name, out var etag) && HasSameHash(Data, etag)) continue;

            var mimeResults = mimeInspector.Inspect(Data).ByMimeType();
            var request = new PutObjectRequest
            {
                BucketName = bucketName,
                Key = prefix + Name,
                InputStream = new MemoryStream(Data),
                ContentType = mimeResults.FirstOrDefault()?.MimeType ?? "application/octet-stream"
            };

            // Each put starts as it is added, so uploads run while later entries are still being
            // checked.
            uploadTasks.Add(s3Client.PutObjectAsync(request));
        }

        return uploadTasks;
    }

    /// <summary>
    /// Compares the lowercase hex MD5 of the data with the ETag; e.g. hash bytes AB 01 become
    /// "AB-01" and then "ab01".
    /// </summary>
    static bool HasSameHash(byte[] data, string etag)
    {
        var hash = MD5.HashData(data);
        var localMd5 = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        return localMd5 == etag;
    }
}
