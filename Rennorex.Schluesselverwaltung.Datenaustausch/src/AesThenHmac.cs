using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Decrypts the entries of the previous version's export zip (ZipImport.GetDataFromZip). An
    /// entry is Base64 of: the non-secret payload, an 8-byte salt for the AES key, an 8-byte salt
    /// for the HMAC key, the 16-byte IV, the AES-CBC ciphertext, and the HMAC-SHA256 over all
    /// that comes before it. Both 256-bit keys are derived from the password with PBKDF2
    /// (Rfc2898DeriveBytes, 10000 rounds).
    /// </summary>
    internal static class AesThenHmac
    {
        private const int SaltLength = 8;
        private const int KeyLength = 32;
        private const int IvLength = 16;
        private const int TagLength = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// Returns the plain text, or null when the tag does not match the message.
        /// </summary>
        public static string SimpleDecryptWithPassword(string encryptedMessage, string password, int nonSecretPayloadLength)
        {
            var message = Convert.FromBase64String(encryptedMessage);
            var cryptKey = DeriveKey(password, message, nonSecretPayloadLength);
            var authKey = DeriveKey(password, message, nonSecretPayloadLength + SaltLength);

            using (var hmac = new HMACSHA256(authKey))
            {
                var tag = hmac.ComputeHash(message, 0, message.Length - TagLength);
                var differ = 0;
                for (var i = 0; i < TagLength; i++)
                {
                    differ |= tag[i] ^ message[message.Length - TagLength + i];
                }
                if (differ != 0)
                {
                    return null;
                }
            }

            var ivStart = nonSecretPayloadLength + 2 * SaltLength;
            var iv = new byte[IvLength];
            Array.Copy(message, ivStart, iv, 0, IvLength);
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(cryptKey, iv))
            using (var plain = new MemoryStream())
            {
                using (var stream = new CryptoStream(plain, decryptor, CryptoStreamMode.Write))
                {
                    var start = ivStart + IvLength;
                    stream.Write(message, start, message.Length - start - TagLength);
                }
                return Encoding.UTF8.GetString(plain.ToArray());
            }
        }

        private static byte[] DeriveKey(string password, byte[] message, int saltStart)
        {
            var salt = new byte[SaltLength];
            Array.Copy(message, saltStart, salt, 0, SaltLength);
            using (var generator = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                return generator.GetBytes(KeyLength);
            }
        }
    }
}
