using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// These helpers hash UTF-8 bytes, whereas MSDKOpenAPI.GenerateMD5 uses Encoding.Default, so the
/// two can disagree on non-ASCII input.
/// </summary>
public class VoiceSdkMgr
{
    public const int SECONDSMULTIPLES = 10000;

    // Hash an input string and return the hash as
    // a 32 character hexadecimal string.
    static string GetMd5Hash(MD5 md5Hash, string input)
    {
        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    // Verify a hash against a string.
    static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
    {
        // Hash the input.
        string hashOfInput = GetMd5Hash(md5Hash, input);

        // Create a StringComparer an comare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        // Lowercase hex output is compared case-insensitively, so an uppercase expected hash also
        // verifies.
        if (0 == comparer.Compare(hashOfInput, hash))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
