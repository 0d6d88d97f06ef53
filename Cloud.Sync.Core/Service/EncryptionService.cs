/*
 * Encrypts and decrypts UTF-8 text as Base64 using AES-128 in CBC mode with PKCS7 padding; both
 * directions derive identical cipher settings from the key string.
 */
using System.Security.Cryptography;
using System.Text;

namespace Cloud.Sync.Core.Service;

public static class EncryptionService
{
    public static string Encrypt(string text, string encryptionKey)
    {
        using var aes = GetAes(encryptionKey);
        var inputBytes = Encoding.UTF8.GetBytes(text);
        var encryptedBytes = aes.CreateEncryptor().TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        return Convert.ToBase64String(encryptedBytes);
    }

    public static string Decrypt(string encrypted, string encryptionKey)
    {
        using var aes = GetAes(encryptionKey);
        var encryptedBytes = Convert.FromBase64String(encrypted);
        var decryptedBytes = aes.CreateDecryptor().TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length); 
        return Encoding.UTF8.GetString(decryptedBytes);
    }

    private static Aes GetAes(string encryptionKey)
    {
        // The key's UTF-8 bytes are cut or zero-filled to 16 bytes: "abcde" fills bytes 0-4 and
        // leaves 11 zeros, and only the first 16 bytes of a longer key count. The same array is
        // the IV, so equal text and key always give equal output.
        byte[] key = new byte[16];
        byte[] userKeyBytes = Encoding.UTF8.GetBytes(encryptionKey);
        Array.Copy(userKeyBytes, key, Math.Min(key.Length, userKeyBytes.Length));

        var aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.KeySize = 128;
        aes.Key = key;
        aes.IV = key;
        return aes;
    }
}
