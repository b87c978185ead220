/*
 * Holds license values that are read from an XML file and decrypted with RSA: program GUID, user
 * name, address, email and a numeric feature code. FromXml loads the file and converts it through
 * GetXDocument. It then takes the five Base64 child values of a lizenz element, decrypts each with
 * RsaDecrypt and stores them through the string properties. Those properties keep their values in
 * SecureString fields and convert to and from string with the two private helpers. Load, parse,
 * decryption and number failures are reported as false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public sealed class KostenModell
    {
        private int myFeatureCode;
        private SecureString myProgGuid;
        private SecureString myUserAddress;
        private SecureString myUserEmail;
        private SecureString myUserName;

        /// <summary>
        /// All four SecureStrings start empty, so the string properties return empty strings until
        /// they are set or FromXml assigns them.
        /// </summary>
        public KostenModell()
        {
            myProgGuid = new SecureString();
            myUserName = new SecureString();
            myUserAddress = new SecureString();
            myUserEmail = new SecureString();
            myFeatureCode = 0;
        }

        /// <summary>
        /// Featurecode
        /// </summary>
        public int FeatureCode
        {
            get => myFeatureCode;
            set => myFeatureCode = value;
        }

        /// <summary>
        /// Programm GUID 
        /// </summary>
        public string ProgGuid
        {
            // Each read copies the secure value into a new managed string. Each write replaces the
            // field with a new SecureString built from the value.
            get => SecureStringToString(myProgGuid);
            set => myProgGuid = StringToSecureString(value);
        }

        /// <summary>
        /// Anwenderadresse
        /// </summary>
        public string UserAddress
        {
            get => SecureStringToString(myUserAddress);
            set => myUserAddress = StringToSecureString(value);
        }

        /// <summary>
        /// Anwender Emailadresse
        /// </summary>
        public string UserEmail
        {
            get => SecureStringToString(myUserEmail);
            set => myUserEmail = StringToSecureString(value);
        }

        /// <summary>
        /// Anwendername
        /// </summary>
        public string UserName
        {
            get => SecureStringToString(myUserName);
            set => myUserName = StringToSecureString(value);
        }


        #region XML-Datei

        /// <summary>
        /// Xml-Datei XDOcument zurückgeben
        /// </summary>
        /// <param name="document">Documentsr</param>
        /// <returns>Documents</returns>
        public static XDocument GetXDocument(XmlDocument document)
        {
            // The whole XmlDocument is written into a new XDocument through its writer. The
            // declaration is then set from the source's XmlDeclaration node, if there is one, so
            // version, encoding and standalone carry over.
            var xdoc = new XDocument();
            using (var writer = xdoc.CreateWriter())
            {
                document.WriteTo(writer);
            }

            var xmlDeclaration = document.ChildNodes.OfType<XmlDeclaration>().FirstOrDefault();
            if (xmlDeclaration != null)
            {
                xdoc.Declaration = new XDeclaration(xmlDeclaration.Version, xmlDeclaration.Encoding,
                    xmlDeclaration.Standalone);
            }

            return xdoc;
        }

        /// <summary>
        /// Lizenwerte aus Datei ermitteln
        /// </summary>
        /// <param name="fileName">Lizenzdatei</param>
        /// <param name="rsaParameters">Public Key</param>
        /// <returns>Zustand</returns>
        public bool FromXml(string fileName, RSAParameters rsaParameters)
        {
            var doc = new XmlDocument();
            var xprog = string.Empty;
            var xadress = string.Empty;
            var xuser = string.Empty;
            var xemail = string.Empty;
            var xfeature = string.Empty;
            try
            {
                doc.Load(fileName);
            }
            catch (Exception)
            {
                return false;
            }

            var docF = GetXDocument(doc);
            if (docF == null)
            {
                return false;
            }

            try
            {
                // Every lizenz element in the document is read and each one overwrites the
                // previous values, so the last one wins. A lizenz missing one of the five children
                // makes .Value throw on null, and the catch turns that into false.
                foreach (var (progGuid, userName, adress, email, feature) in
                    from lizenz in docF.Descendants("lizenz")
                    select (lizenz.Element("programm").Value,
                        lizenz.Element("user").Value,
                        lizenz.Element("address").Value,
                        lizenz.Element("email").Value,
                        lizenz.Element("feature").Value))
                {
                    xprog = progGuid;
                    xadress = adress;
                    xuser = userName;
                    xemail = email;
                    xfeature = feature;
                }
            }
            catch (Exception)
            {
                return false;
            }

            // A file with no lizenz element leaves every value empty and fails here. All five raw
            // values must be present before any decryption is tried.
            if (string.IsNullOrEmpty(xprog))
            {
                return false;
            }

            if (string.IsNullOrEmpty(xadress))
            {
                return false;
            }

            if (string.IsNullOrEmpty(xuser))
            {
                return false;
            }

            if (string.IsNullOrEmpty(xemail))
            {
                return false;
            }

            if (string.IsNullOrEmpty(xfeature))
            {
                return false;
            }

            // RsaDecrypt returns an empty string on a Base64 or cryptographic failure, and the
            // checks below treat that as invalid. Properties assigned here keep their new values
            // even if a later check returns false.
            ProgGuid = RsaDecrypt(xprog, rsaParameters, true);
            UserAddress = RsaDecrypt(xadress, rsaParameters, true);
            UserName = RsaDecrypt(xuser, rsaParameters, true);
            UserEmail = RsaDecrypt(xemail, rsaParameters, true);
            var feat = RsaDecrypt(xfeature, rsaParameters, true);

            if (string.IsNullOrEmpty(ProgGuid))
            {
                return false;
            }

            if (string.IsNullOrEmpty(UserAddress))
            {
                return false;
            }

            if (string.IsNullOrEmpty(UserName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(UserEmail))
            {
                return false;
            }

            if (string.IsNullOrEmpty(feat))
            {
                return false;
            }

            try
            {
                // The feature text is parsed with the current culture. For example "12" gives
                // FeatureCode 12, while non-integer text resets it to 0 and fails.
                FeatureCode = Convert.ToInt32(feat, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                FeatureCode = 0;
                return false;
            }


            return true;
        }

        /// <summary>
        /// The Base64 text is decoded and decrypted with the given key, using OAEP padding when
        /// oaepPadding is true. The plaintext bytes are read as UTF-32, so the text must have been
        /// encrypted as UTF-32.
        /// </summary>
        static string RsaDecrypt(string dataToDecrypt, RSAParameters rsaKeyInfo, bool oaepPadding)
        {
            try
            {
                byte[] decryptedData;
                using (var rsa = new RSACryptoServiceProvider(3072))
                {
                    // The 3072 above is only the initial key size, because this import replaces
                    // the key with rsaKeyInfo.
                    rsa.ImportParameters(rsaKeyInfo);
                    byte[] data;
                    try
                    {
                        data = Convert.FromBase64String(dataToDecrypt);
                    }
                    catch (Exception)
                    {
                        // Invalid or null Base64 gives an empty string, and leaving the using
                        // block still disposes the provider.
                        return string.Empty;
                    }

                    decryptedData = rsa.Decrypt(data, oaepPadding);
                }

                var utf32 = new UTF32Encoding();
                return utf32.GetString(decryptedData);
            }
            catch (CryptographicException e)
            {
                // Wrong keys or padding errors are printed and returned as an empty string. Other
                // exception types are not caught here.
                Console.WriteLine(e.ToString());
                return string.Empty;
            }
        }

        private static string SecureStringToString(SecureString value)
        {
            // The secure content is copied into an unmanaged BSTR and read back as a string. The
            // finally block frees the BSTR even if reading throws.
            var valuePtr = Marshal.SecureStringToBSTR(value);
            try
            {
                return Marshal.PtrToStringBSTR(valuePtr);
            }
            finally
            {
                Marshal.FreeBSTR(valuePtr);
            }
        }

        private static SecureString StringToSecureString(string wert)
        {
            var ret = new SecureString();
            // A null wert throws here.
            foreach (var ch in wert.ToCharArray())
            {
                ret.AppendChar(ch);
            }

            return ret;
        }

        #endregion
    }
}
