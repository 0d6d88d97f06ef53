/*
 * Signs outgoing HTTP requests with HMAC-SHA256. AddHeaders dates the request, hashes the given
 * body with SHA-256, and sets an Authorization header whose signature covers the method, path and
 * query, date, host and body hash.
 */
using Microsoft.Extensions.Options;
using Serilog;
using System.Globalization;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;

namespace Cloud.Sync.Core.Service;

public static class SignatureService
{
	public static HttpRequestMessage AddHeaders(this HttpRequestMessage requestMessage, string serializedBody, string secret)
	{
		var utcNow = DateTimeOffset.UtcNow.ToString("r", CultureInfo.InvariantCulture);
		var host = requestMessage.RequestUri?.Authority;
		// The hash covers the string passed in, not the request's content, so the caller must pass
		// the exact body sent.
		var contentHash = ComputeContentHash(serializedBody);
		var authorizationHeader = CreateAuthorizationHeader(requestMessage.Method.ToString(), requestMessage.RequestUri?.PathAndQuery, utcNow, host, contentHash, secret);

		requestMessage.Headers.Add("x-ms-date", utcNow);
		requestMessage.Headers.Add("x-ms-content-sha256", contentHash);
		requestMessage.Headers.Authorization = new AuthenticationHeaderValue(Secrets.SignatureSchemeName, authorizationHeader);

		return requestMessage;
	}

	public static string CreateAuthorizationHeader(string method, string pathAndQuery, string date, string host, string contentHash, string secret)
	{
		// Method and path go on separate lines, and date, host and hash are joined by semicolons;
		// a null path or host is written as empty.
		string stringToSign = $"{method}\n{pathAndQuery}\n{date};{host};{contentHash}";
		string signedHeaders = ComputeSignature(stringToSign, secret);
		return "HMAC-SHA256 SignedHeaders=x-ms-date;host;x-ms-content-sha256&Signature=" + signedHeaders;
	}

	public static string ComputeContentHash(string content)
	{
		var hashBytes = SHA256.HashData(Encoding.UTF8.GetBytes(content));
		return Convert.ToBase64String(hashBytes);
	}

	public static string ComputeSignature(string stringToSign, string secret)
	{
		// Adds '=' until the length is a multiple of 4 so base64 decoding accepts an unpadded
		// secret; e.g. length 10 gives (4 - 2) % 4 = 2 characters, and length 12 gives none.
		var paddingRequiredSecret = secret.PadRight(secret.Length + (4 - secret.Length % 4) % 4, '=');
		using var hmac = new HMACSHA256(Convert.FromBase64String(paddingRequiredSecret));
		// ASCII encoding turns non-ASCII characters into '?' before signing.
		var dataToSignBytes = Encoding.ASCII.GetBytes(stringToSign);
		byte[] hashBytes = hmac.ComputeHash(dataToSignBytes);
		return Convert.ToBase64String(hashBytes);
	}
}
