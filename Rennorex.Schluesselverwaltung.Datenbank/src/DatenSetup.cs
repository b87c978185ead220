/*
 * Loads a signed license file with Portable.Licensing into a static field shared by every
 * instance, and derives user details, edition names and a record limit from it. LoadEssentials has
 * to run first: until a license is loaded, or while its check against the key chosen by Pk fails,
 * the properties return "-", the free edition, false or 15. Each edition flag runs CheckValidity
 * again and then reads the license attribute named by the localized text for XL, XS, XP or XT.
 * That attribute counts only if it equals "true", ignoring case. GetDetails bundles user name,
 * email and the highest edition into a ProgramDetails object.
 */
namespace Rennorex.Schluesselverwaltung.Datenbank
{
    using System.Collections.Generic;
    using System.IO;
    using Portable.Licensing;
    using Portable.Licensing.Security.Cryptography;
    using Texte;
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Setup for the DataBase
    /// </summary>
    public class DatenSetup
    {
        #region Felder
        #region pkey

        /// <summary>
        /// License Variable
        /// </summary>
        private static License myLicense = null;

        /// <summary>
        ///  Basic Pkey for OPN
        /// </summary>
        private static string pkobj = "MIIBKjCB4wYHKoZIzj0CATCB1wIBATAsBgcqhkjOP" +
            "QEBAiEA/////wAAAAEAAAAAAAAAAAAAAAD///////////////8" +
            "wWwQg/////wAAAAEAAAAAAAAAAAAAAAD///////////////" +
            "wEIFrGNdiqOpPns+u9VXaYhrxlHQaw" +
            "zFOw9jvOPD4n0mBLAxUAxJ02CIbnBJNqZnjhE50mt4GffpA" +
            "EIQNrF9Hy4SxCR/i85uVjpEDydwN9gS3rM6D0oTlF2JjClgIhAP" +
            "////8AAAAA//////////+85vqtpxeehPO5ysL8YyVRAgEBA0IABDiuWI8" +
            "F7xaFCG9WlXPnbumPJmbE18zxj21hgBuUOrn3hoLXNJp7r9LPDlMNOHsaitry" +
            "uSQ2MkCH1M4p6QjXtyk=";

        /// <summary>
        ///  Basic Pkey for Schlüssel
        /// </summary>
        private static string pkkey = "MIIBKjCB4wYHKoZIzj0CATCB1wIBATAsBgcqhkjOP" +
            "QEBAiEA/////wAAAAEAAAAAAAAAAAAAAAD///////////////8" +
            "wWwQg/////wAAAAEAAAAAAAAAAAAAAAD///////////////" +
            "wEIFrGNdiqOpPns+u9VXaYhrxlHQaw" +
            "zFOw9jvOPD4n0mBLAxUAxJ02CIbnBJNqZnjhE50mt4GffpA" +
            "EIQNrF9Hy4SxCR/i85uVjpEDydwN9gS3rM6D0oTlF2JjClgIhAP" +
            "////8AAAAA//////////+85vqtpxeehPO5ysL8YyVRAgEBA0IABMcf" +
            "ktGp+LCPlkhafWDe0rIQlpm+aZ4nKhy4hLlMCwunda3VIWh2zWmogt3xq6eE" +
            "gw2V05X9cjVb5tHc1fXq8hs=";

        /// <summary>
        ///  Basic Pkey for Schlüsselgruppe
        /// </summary>
        private static string pkgrp = "MIIBKjCB4wYHKoZIzj0CATCB1wIBATAsBgcqhkjOP" +
            "QEBAiEA/////wAAAAEAAAAAAAAAAAAAAAD///////////////8" +
            "wWwQg/////wAAAAEAAAAAAAAAAAAAAAD///////////////" +
            "wEIFrGNdiqOpPns+u9VXaYhrxlHQaw" +
            "zFOw9jvOPD4n0mBLAxUAxJ02CIbnBJNqZnjhE50mt4GffpA" +
            "EIQNrF9Hy4SxCR/i85uVjpEDydwN9gS3rM6D0oTlF2JjClgIhAP" +
            "////8AAAAA//////////+85vqtpxeehPO5ysL8YyVRAgEBA0IABD7z" +
            "qXwIbpatMfb3qqn8VzSkCcC3kTtde6D1Uh4C53JNe9XMYN/wZxpO7fa1" +
            "0l9sh9ypdmJqkBuft1X92++vuLQ=";

        #endregion pkey
        #region Constantes

        /// <summary>
        /// Anzahl Sätze in Light Ausgabe
        /// </summary>
        private const long anzahlSaetze = 15;
        /// <summary>
        /// The localized texts are used both as display names and as the attribute names read from
        /// the license, so changing a text for XL, XS, XP or XT changes which license attribute is
        /// checked.
        /// </summary>
        private readonly Laden myTexte;
        #endregion Constantes

        #endregion
        #region Konstruktor

        /// <summary>
        /// Each instance gets its own text loader, while the loaded license stays static and is
        /// shared by all instances.
        /// </summary>
        public DatenSetup()
        {
            this.myTexte = new Laden();
        }

        #endregion Konstruktor
        #region Eigenschaften
        /// <summary>
        /// Gets the public Key depending on Version
        /// </summary>
        public static string Pk
        {
            get
            {
                // The first true flag decides: if more than one is set, pkkey wins over pkobj and
                // pkobj over pkgrp. If none is set, the result is null, and that null is what
                // CheckValidity passes to Signature.
                if (KeyMainVorgaben.IsKeyManagement) return pkkey;
                else if (KeyMainVorgaben.IsObjektkeyManagement) return pkobj;
                else if (KeyMainVorgaben.IsObjektGruppenkeyManagement) return pkgrp;
                else return null;
            }
        }

        /// <summary>
        /// Gets the License
        /// </summary>
        public static License License => myLicense;

        public string UserEMail
        {
            get
            {
                // The license is checked again on every read, and "-" stands in for the email when
                // no license is loaded or the check fails.
                if (this.CheckValidity())
                {
                    return myLicense.Customer.Email;
                }

                return "-";
            }
        }

        public string UserName
        {
            get
            {
                // Same rule as UserEMail: the customer name is only read after a successful check,
                // otherwise "-" is returned.
                if (this.CheckValidity())
                {
                    return myLicense.Customer.Name;
                }

                return "-";
            }
        }

        public List<string> Version
        {
            get
            {
                // A license can mark several editions, so the list may hold several names in the
                // order light, standard, pro, terminal server. A valid license with no edition
                // attribute set gives an empty list. Without a valid license, the list holds only
                // the free edition.
                List<string> versionen = new List<string>();

                if (this.CheckValidity())
                {
                    if (this.IsLight)
                    {
                        versionen.Add(myTexte.LokalisierterText("XL"));
                    }

                    if (this.IsStandard)
                    {
                        versionen.Add(myTexte.LokalisierterText("XS"));
                    }

                    if (this.IsPro)
                    {
                        versionen.Add(myTexte.LokalisierterText("XP"));
                    }

                    if (this.IsTerminalserver)
                    {
                        versionen.Add(myTexte.LokalisierterText("XT"));
                    }

                    return versionen;
                }
                else
                {
                    versionen.Add(myTexte.LokalisierterText("XFREE"));
                    return versionen;
                }
            }
        }

        public string MostValuableVersion
        {
            get
            {
                // Each later match overwrites the earlier one, so the ranking is light < standard
                // < terminal server < pro. For example, a license with XS and XT set to true gives
                // the XT text. A valid license with no edition set keeps the free text.
                string version = myTexte.LokalisierterText("XFREE");

                if (this.CheckValidity())
                {
                    if (this.IsLight)
                    {
                        version = myTexte.LokalisierterText("XL");
                    }

                    if (this.IsStandard)
                    {
                        version = myTexte.LokalisierterText("XS");
                    }

                    if (this.IsTerminalserver)
                    {
                        version = myTexte.LokalisierterText("XT");
                    }

                    if (this.IsPro)
                    {
                        version = myTexte.LokalisierterText("XP");
                    }

                    return version;
                }
                else
                {
                    return version;
                }
            }
        }
        /// <summary>
        /// Prüft ob eine Lizenz vorhanden ist
        /// </summary>
        /// <returns>True, wenn gültige Lizenz ermittelt wurde</returns>
        private bool CheckValidity()
        {
            // The method starts from true and returns false at once when no license has been
            // loaded. The signature is verified against the key from Pk on every call, and the
            // properties call this method many times.
            bool isValid = true;

            if (myLicense == null)
            {
                return false;
            }

            var valid = myLicense.Validate().Signature(Pk);

            // Only whether any failure is reported matters here. A single failure sets the result
            // to false, and the failure details are discarded.
            foreach (var failure in valid.AssertValidLicense())
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Gets die Anzahl an Recordern, die erlaubt ist.
        /// </summary>
        public long Anzahl
        {
            get
            {
                // An invalid or missing license allows the 15 records from anzahlSaetze.
                if (!this.CheckValidity())
                {
                    return anzahlSaetze;
                }

                // Order matters because a license can set several editions. Standard, pro and
                // terminal server each give an unlimited count before light is checked. For
                // example, XL and XP both true gives long.MaxValue, not 100.
                if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XS")), "true", true) == 0)
                {
                    return long.MaxValue;
                }
                else if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XP")), "true", true) == 0)
                {
                    return long.MaxValue;
                }
                else if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XT")), "true", true) == 0)
                {
                    return long.MaxValue;
                }
                else if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XL")), "true", true) == 0)
                {
                    // The light edition is limited to 100 records. If no known edition attribute
                    // is true, the count falls back to 15.
                    return 100;
                }
                else
                {
                    return anzahlSaetze;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether ist die Lite Version?
        /// </summary>
        internal bool IsLight
        {
            get
            {
                if (!this.CheckValidity())
                {
                    return false;
                }

                // The third argument of string.Compare makes the comparison ignore case, so "True"
                // or "TRUE" counts, while "yes" or "1" gives false.
                if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XL")), "true", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether ist die Standard Version?
        /// </summary>
        internal bool IsStandard
        {
            get
            {
                if (!this.CheckValidity())
                {
                    return false;
                }

                if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XS")), "true", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether ist die Terminalserver Version?
        /// </summary>
        internal bool IsTerminalserver
        {
            get
            {
                if (!this.CheckValidity())
                {
                    return false;
                }

                if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XT")), "true", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether ist die Pro Version?
        /// </summary>
        internal bool IsPro
        {
            get
            {
                if (!this.CheckValidity())
                {
                    return false;
                }

                if (string.Compare(myLicense.AdditionalAttributes.Get(myTexte.LokalisierterText("XP")), "true", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Each operand runs its own license check, so this property verifies the signature up to
        /// twice.
        /// </summary>
        public bool CanChangeIp => this.IsPro || this.IsTerminalserver;

        /// <summary>
        /// Gets a value indicating whether ist der Request gültig?
        /// </summary>
        internal bool RequestValid => this.CheckValidity();

        #endregion Eigenschaften
        #region Funktionen

        /// <summary>
        /// Looks for lizenz.lic in the application base directory. If the file is absent, myLicense
        /// keeps whatever was loaded before. Because the field is static, a successful load
        /// replaces the license for all instances.
        /// </summary>
        public void LoadEssentials()
        {
            KeyGenerator keyGenerator = Portable.Licensing.Security.Cryptography.KeyGenerator.Create();

            var path = System.AppDomain.CurrentDomain.BaseDirectory;
            var file = Path.Combine(path, "lizenz.lic");

            FileInfo info = new FileInfo(file);

            if (info.Exists && !string.IsNullOrWhiteSpace(file))
            {
                using (StreamReader streamReader = File.OpenText(file))
                {
                    // The reader is disposed by the using block after License.Load has read from
                    // it.
                    myLicense = License.Load(streamReader);
                }
            }
        }

        public void LoadEssentials(string filename)
        {
            KeyGenerator keyGenerator = Portable.Licensing.Security.Cryptography.KeyGenerator.Create();

            // The blank-name test runs first, so a FileInfo is never created for an empty name,
            // which the FileInfo constructor rejects. A missing file leaves the current license
            // unchanged.
            if (!string.IsNullOrWhiteSpace(filename) && new FileInfo(filename).Exists)
            {
                using (StreamReader streamReader = File.OpenText(filename))
                {
                    myLicense = License.Load(streamReader);
                }
            }
        }

        /// <summary>
        /// The three property reads each run their own signature check against the loaded license.
        /// </summary>
        public ProgramDetails GetDetails()
        {
            ProgramDetails details = new ProgramDetails();
            details.UserAdress = this.UserEMail;
            details.UserName = this.UserName;
            details.LicenseVersion = this.MostValuableVersion;
            return details;
        }

        #endregion Funktionen
    }
}
