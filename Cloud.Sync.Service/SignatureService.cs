/*
 * Signs an outgoing HTTP request. AddHeaders hashes the serialized body with SHA-256, then passes
 * the method, path and query, a timestamp, the host and that hash to CreateAuthorizationHeader.
 * That method joins them into one string and signs it with HMAC-SHA256, keyed by the
 * base64-decoded secret. AddHeaders then sets the date, content-hash and Authorization headers,
 * using the same timestamp and hash that went into the signature.
 */
using System.Text;
using System.Security.Cryptography;

namespace Cloud.Sync.Service
{
    public static class SignatureService
    {
        public static HttpRequestMessage AddHeaders(this HttpRequestMessage requestMessage, 
            string serializedBody, 
            string secret)
        {
            // The "r" format gives an RFC 1123 GMT string, and computing it once keeps the header
            // value and the signed value identical.
            string utcNow = DateTimeOffset.UtcNow.ToString("r");
            string? host = requestMessage.RequestUri?.Authority;
            string contentHash = ComputeContentHash(serializedBody);
            string authorizationHeader = CreateAuthorizationHeader(
                                                requestMessage.Method.ToString(),
                                                requestMessage.RequestUri?.PathAndQuery,
                                                utcNow,
                                                host,
                                                contentHash,
                                                secret);

            requestMessage.Headers.Add("x-ms-date", utcNow);
            requestMessage.Headers.Add("x-ms-content-sha256", contentHash);
            requestMessage.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(Core.Secrets.SignatureSchemeName, authorizationHeader);
            
            return requestMessage;
        }

        public static string CreateAuthorizationHeader(string method,
            string pathAndQuery,
            string date,
            string host,
            string contentHash,
            string secret)
        {

            // Method and path are separated by newlines, and date, host and hash are joined by
            // semicolons in the order listed in SignedHeaders.
            string stringToSign = $"{method}\n{pathAndQuery}\n{date};{host};{contentHash}";
            string signature = ComputeSignature(stringToSign, secret);

            return "HMAC-SHA256 SignedHeaders=x-ms-date;host;x-ms-content-sha256&Signature=" + signature;
        }

        public static string ComputeContentHash(string content)
        {
            using SHA256? algorithm = SHA256.Create();
            byte[] encoded = algorithm.ComputeHash(Encoding.UTF8.GetBytes(content));
            return Convert.ToBase64String(encoded);
        }

        public static string ComputeSignature(string stringToSign, string secret)
        {
            // Pads with '=' to a multiple of four so unpadded base64 still decodes: a 10-character
            // secret gets (4 - 2) % 4 = 2 pads, and an 8-character one gets none.
            secret = secret.PadRight(secret.Length + (4 - secret.Length % 4) % 4, '=');

            using HMACSHA256? algorithm = new HMACSHA256(Convert.FromBase64String(secret));
            byte[] bytes = Encoding.ASCII.GetBytes(stringToSign);
            byte[] computedHash = algorithm.ComputeHash(bytes);

            return Convert.ToBase64String(computedHash);
        }
    }
}
