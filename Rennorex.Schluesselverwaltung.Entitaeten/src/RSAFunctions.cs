/*
 * Provides two kinds of encryption: RSA with OAEP-SHA1 using an X.509 certificate held by the
 * instance, and AES-256 in the default CBC mode with PKCS7 padding using a key and IV passed on
 * each call. A certificate must be loaded through one of the two Get methods before the RSA
 * methods are used; they throw when it is missing and otherwise report failure as an empty array.
 * The AES string methods turn text into UTF-8 bytes, carry the ciphertext as Base32 and return
 * null on failure. All AES paths run through PerformCryptography.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public class RSAFunctions
  {
    private X509Certificate2 privateCertificate;
    public X509Certificate2 Certificate { get { return privateCertificate; } }

    public void GetEncryptionCertificateFromFile(string path, string password)
    {
      X509Store store = new X509Store(StoreLocation.LocalMachine);

      //open it up
      store.Open(OpenFlags.ReadOnly);

      //loop throug certs
      foreach (var cert in store.Certificates)
      {
        //reduce unessacary looping
        if (cert.FriendlyName == "NameOfCertificate")
        {
          //assign the cert and move on
          privateCertificate = cert;
          break;
        }
      }

      //close the store if we found the cert we were looking for or not
      store.Close();

      privateCertificate = new X509Certificate2(path, password);
    }

    /// <summary>
    /// Searches the LocalMachine personal store for a certificate with exactly this friendly name
    /// and keeps the first match; if none matches, the certificate held before stays in place.
    /// </summary>
    public void GetEncryptionCertificate(string nameOfCert)
    {
      X509Store store = new X509Store(StoreLocation.LocalMachine);

      //open it up
      store.Open(OpenFlags.ReadOnly);
      //loop throug certs
      foreach (var cert in store.Certificates)
      {
        //reduce unessacary looping
        if (cert.FriendlyName == nameOfCert)
        {
          //assign the cert and move on
          privateCertificate = cert;
          break;
        }
      }

      //close the store if we found the cert we were looking for or not
      store.Close();
    }

    /// <summary>
    /// Derives 16 bytes by PBKDF2 from a fresh random 8-byte salt, so each call returns a different
    /// value.
    /// </summary>
    public byte[] GetRandomKey()
    {
      string passwordstr = "passwort";
      byte[] saltBytes = new byte[8];
      using (RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
      {
        provider.GetBytes(saltBytes);
      }
      var rfc = new Rfc2898DeriveBytes(passwordstr, saltBytes, 1234);
      return rfc.GetBytes(16);
    }

    /// <summary>
    /// Input that is not valid Base64 returns an empty array without decrypting; an empty string
    /// decodes to zero bytes, which Decrypt rejects with ArgumentNullException.
    /// </summary>
    public byte[] DecryptFromBase64(string stringToDecrypt)
    {
      byte[] decodetString;
      try
      {
        decodetString = System.Convert.FromBase64String(stringToDecrypt);
      }
      catch (Exception)
      {
        decodetString = Array.Empty<byte>();
        return decodetString;
      }
      return this.Decrypt(decodetString);
    }

    public string EncryptToBase64(byte[] dataToEncrypt)
    {
      byte[] encryptedKey = this.Encrypt(dataToEncrypt);
      // Encrypt returns the shared Array.Empty instance on failure, so this reference comparison
      // detects a failed encryption and returns null.
      if (encryptedKey == Array.Empty<byte>())
      {
        return null;
      }
      try
      {
        var decoded = System.Convert.ToBase64String(encryptedKey);
        return decoded;
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Uses the certificate's private key. Null or empty input and a missing certificate throw, but
    /// a failing decryption returns an empty array instead of throwing.
    /// </summary>
    public byte[] Decrypt(byte[] dataToDecrypt)
    {
      if (dataToDecrypt == null || dataToDecrypt.Length < 1)
      {
        throw new ArgumentNullException("dataToDecrypt");
      }

      if (this.privateCertificate == null)
      {
        throw new ArgumentNullException("privateCertificate");
      }

      var rsa = (RSACryptoServiceProvider)this.privateCertificate.PrivateKey;
      byte[] decryptedKey = Array.Empty<byte>();
      try
      {
        decryptedKey = rsa.Decrypt(dataToDecrypt, RSAEncryptionPadding.OaepSHA1);
      }
      catch (Exception)
      {
        decryptedKey = Array.Empty<byte>();
      }
      return decryptedKey;
    }

    /// <summary>
    /// Needs only the certificate's public key. With OAEP-SHA1, input longer than the key size in
    /// bytes minus 42 (214 bytes for a 2048-bit key) fails and returns the empty array.
    /// </summary>
    public byte[] Encrypt(byte[] dataToEncrypt)
    {
      if (dataToEncrypt == null || dataToEncrypt.Length < 1)
      {
        throw new ArgumentNullException("dataToEncrypt");
      }

      if (this.privateCertificate == null)
      {
        throw new ArgumentNullException("privateCertificate");
      }

      var rsa = (RSACryptoServiceProvider)this.privateCertificate.PublicKey.Key;
      byte[] encryptedKey = Array.Empty<byte>();
      try
      {
        encryptedKey = rsa.Encrypt(dataToEncrypt, RSAEncryptionPadding.OaepSHA1);
      }
      catch (Exception)
      {
        encryptedKey = Array.Empty<byte>();
      }
      return encryptedKey;
    }

    /// <summary>
    /// PKCS7 padding is used, matching the Decrypt overload with key and IV. Key must be 32 bytes
    /// and IV 16 bytes.
    /// </summary>
    public byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
    {
      using (var aes = Aes.Create())
      {
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Padding = PaddingMode.PKCS7;

        aes.Key = key;
        aes.IV = iv;

        using (var encryptor = aes.CreateEncryptor(aes.Key, aes.IV))
        {
          return PerformCryptography(data, encryptor);
        }
      }
    }

    /// <summary>
    /// A null daten makes GetBytes throw, which leaves the empty array in place and returns null; a
    /// failure during encryption or Base32 encoding also returns null.
    /// </summary>
    public string EncryptToBase32(string daten, byte[] key, byte[] iv)
    {
      using (var aes = Aes.Create())
      {
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Padding = PaddingMode.PKCS7;
        aes.Key = key;
        aes.IV = iv;
        byte[] originalBytes = Array.Empty<byte>();
        try
        {
          originalBytes = Encoding.UTF8.GetBytes(daten);
        }
        catch (Exception)
        {
        }

        if (originalBytes == Array.Empty<byte>())
        {
          return null;
        }

        try
        {
          var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
          return Base32.Encode(PerformCryptography(originalBytes, encryptor), false);
        }
        catch (Exception)
        {/*absichtlich leer*/ }
      }

      return null;
    }

    public byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
    {
      using (var aes = Aes.Create())
      {
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Padding = PaddingMode.PKCS7;

        aes.Key = key;
        aes.IV = iv;

        using (var decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
        {
          return PerformCryptography(data, decryptor);
        }
      }
    }

    /// <summary>
    /// Reverses EncryptToBase32: the Base32 text is decoded, decrypted and read as UTF-8; a
    /// decoding failure or a decryption failure such as a padding error returns null.
    /// </summary>
    public string DecryptFromBase32(string daten, byte[] key, byte[] iv)
    {
      using (var aes = Aes.Create())
      {
        aes.KeySize = 256;
        aes.BlockSize = 128;
        aes.Padding = PaddingMode.PKCS7;


        aes.Key = key;
        aes.IV = iv;

        byte[] originalBytes = Array.Empty<byte>();
        try
        {
          originalBytes = Base32.Decode(daten);
        }
        catch (Exception)
        {
        }

        if (originalBytes == Array.Empty<byte>())
        {
          return null;
        }

        try
        {
          var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
          var resultBytes = this.PerformCryptography(originalBytes, decryptor);
          return Encoding.UTF8.GetString(resultBytes);
        }
        catch (Exception)
        {

        }

        return null;
      }
    }

    /// <summary>
    /// Runs the whole input through the transform in one write; FlushFinalBlock must run before
    /// ToArray so that the final block, including padding when encrypting, is in the memory stream.
    /// </summary>
    private byte[] PerformCryptography(byte[] data, ICryptoTransform cryptoTransform)
    {
      using (var ms = new MemoryStream())
      {
        using (var cryptoStream = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Write))
        {
          cryptoStream.Write(data, 0, data.Length);
          cryptoStream.FlushFinalBlock();
          return ms.ToArray();
        }
      }
    }
  }
}
