/*
 * Encrypts and decrypts strings with DES under a password. Encrypt derives an 8-byte key from the
 * password with PBKDF2 (Rfc2898DeriveBytes, 1000 iterations), salted with a fresh random IV, and
 * returns Base64 of the IV followed by the ciphertext. TryDecrypt reverses this: it reads the
 * first 8 bytes back as both salt and IV, derives the key again and decrypts. Any failure gives
 * false and an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;

public class DESEncryption : IEncryption
{
    /// <summary>
    /// Both methods share this count, so changing it stops strings encrypted under the old value
    /// from decrypting.
    /// </summary>
    private const int Iterations = 1000;

    public string Encrypt(string plainText, string password)
    {
        if (plainText == null)
            throw new ArgumentNullException("plainText");
        if (string.IsNullOrEmpty(password))
            throw new ArgumentNullException("password");
        
        // Generate random salt
        DESCryptoServiceProvider alg = new DESCryptoServiceProvider();
        // The IV doubles as the PBKDF2 salt, so each call yields a different key and output even
        // for identical text and password.
        alg.GenerateIV();


        // Generate bytes
        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, alg.IV, Iterations);
        byte[] keyBytes = key.GetBytes(8); // 8 bytes key for DES

        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(keyBytes, alg.IV), CryptoStreamMode.Write))
            {
                // The IV goes straight into ms, bypassing cs, so it forms an unencrypted 8-byte
                // prefix ahead of the ciphertext; TryDecrypt depends on that order.
                ms.Write(alg.IV, 0, alg.IV.Length);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(plainText);
                cs.Write(data, 0, data.Length);
                // The final padded block is written only here, so reading ms before this would
                // drop the tail; for example, 5 UTF-8 bytes pad to one 8-byte block, giving 16
                // bytes with the IV, which is 24 Base64 characters.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }

    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            plainText = string.Empty;
            return false;
        }

        try
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (var memoryStream = new MemoryStream(cipherBytes))
            {
                // Read the salt
                DESCryptoServiceProvider alg = new DESCryptoServiceProvider();
                byte[] salt = new byte[8];
                // These are the IV bytes Encrypt wrote first; the stream is left at offset 8, so
                // the CryptoStream below reads only ciphertext.
                memoryStream.Read(salt, 0, salt.Length);

                // Generate key used for encryption
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(password, salt, Iterations);
                byte[] keyBytes = key.GetBytes(8); // 8 bytes key for DES

                using (var cs = new CryptoStream(memoryStream, alg.CreateDecryptor(keyBytes, salt), CryptoStreamMode.Read))
                {
                    using (var sr = new StreamReader(cs))
                    {
                        plainText = sr.ReadToEnd();
                        return true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Invalid Base64, truncated data and, typically, a wrong password (through a padding
            // error) all end here.
            Console.WriteLine(ex);
            plainText = string.Empty;
            return false;
        }
    }
}
