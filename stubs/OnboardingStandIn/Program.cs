// Onboarding-server stand-in. The vendor's onboarding server commands the service and can't be
// had here; this plain stand-in answers the service's update check on a loopback port:
//   POST /api/v2/sync/check  checks the Signature authorization header as the service builds it
//                            (401 when it does not match), keeps the request body in
//                            last-request.json and answers with the body of response.json,
//                            which a person edits (tenant cloud states, settings, version update).
//   GET  /updates/{file}     serves the files of the updates folder, for VersionUpdate.URL.
//
//   dotnet run --project stubs/OnboardingStandIn -- [port] [folder] [secret]
//   (defaults: 5080, site/ in the current folder, and the secret name the service signs with;
//   stubs/up.sh starts it with stubs/OnboardingStandIn/site)
using System.Security.Cryptography;
using System.Text;

var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
var folder = Path.GetFullPath(args.Length > 1 ? args[1] : "site");
var secret = args.Length > 2 ? args[2] : "CloudOnboardingAccessKey";

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
app.Urls.Add($"http://127.0.0.1:{port}");

app.MapPost("/api/v2/sync/check", async (HttpRequest request) =>
{
    using var reader = new StreamReader(request.Body, Encoding.UTF8);
    var body = await reader.ReadToEndAsync();
    var contentHash = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(body)));
    var stringToSign = $"POST\n{request.Path}{request.QueryString}\n{request.Headers["x-ms-date"]};{request.Host.Value};{contentHash}";
    var key = Convert.FromBase64String(secret.PadRight((secret.Length + 3) / 4 * 4, '='));
    var signature = Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.ASCII.GetBytes(stringToSign)));
    var expected = $"Signature HMAC-SHA256 SignedHeaders=x-ms-date;host;x-ms-content-sha256&Signature={signature}";
    if (request.Headers.Authorization != expected || request.Headers["x-ms-content-sha256"] != contentHash)
        return Results.Unauthorized();

    await File.WriteAllTextAsync(Path.Combine(folder, "last-request.json"), body);
    return Results.Text(await File.ReadAllTextAsync(Path.Combine(folder, "response.json")), "application/json");
});

app.MapGet("/updates/{name}", (string name) =>
{
    var path = Path.Combine(folder, "updates", Path.GetFileName(name));
    return File.Exists(path) ? Results.File(path, "application/octet-stream") : Results.NotFound();
});

Console.WriteLine($"Onboarding stand-in listening on 127.0.0.1:{port}, serving {folder}");
app.Run();
