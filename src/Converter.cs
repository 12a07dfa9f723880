using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Text encodings for the account server and the error report: MD5 and SHA-256 digests as
/// lower-case hex of the text's UTF-8 bytes, and Base64 of the text's UTF-8 bytes.
/// </summary>
public static class Converter
{
    public static string getMD5Hash(string input)
    {
        return ToHex(MD5.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static string getSHA256Hash(string input)
    {
        return ToHex(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
    }

    public static string base64_encode(string input)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(input));
    }

    private static string ToHex(byte[] digest)
    {
        return Convert.ToHexString(digest).ToLowerInvariant();
    }
}
