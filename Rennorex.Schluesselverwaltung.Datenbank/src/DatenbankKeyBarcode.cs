/*
 * Wraps the Mongo barcode store and the barcode encryption values behind one class that reports
 * failures through its ErrorFired event rather than by throwing. Each data method checks its
 * argument, creates a fresh MongoKeyBarcode, routes that helper's errors through Daten_ErrorFired
 * and passes its result on. A missing argument is logged, raised as an event and answered with
 * null or false. The encryption part keeps an IV and a key in one profile record under a fixed id,
 * each encrypted with the barcode certificate through RSAFunctions and stored as Base64 text. The
 * class creates that record when it is absent, writes, compares and restores a three-line backup
 * file, and loads the plain IV and key into BaseSingle. EncryptBarcode and DecryptBarcode read
 * only BaseSingle, so ReadBarcodeKeysIntoSingleton has to run before them, while
 * EncryptBarcodeForReport decrypts the record itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Datenbankklasse für gecryptete DB-Schlüssel.
    /// </summary>

    public class DatenbankKeyBarcode
    {
        /// <summary>
        /// Refinition of an Eventhandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="error"></param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Eventhandling - Der Eventhandler, der die Ereignisse des Mongo-Datenhandling weitergibt.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// The password of barcodepublic.pfx, read from the program options (config\progopt.yml).
        /// </summary>
        private static string BarcodeCertPassword => new YamlProgrammOptionen().ConfigFromFile.BarcodeCertPassword;

        /// <summary>
        /// ErrorFired is raised here without a null check; it starts with an empty handler, so no
        /// handler need be attached to this class. Every Mongo helper below
        /// forwards its errors through this method, so subscribers see them as coming from this
        /// object.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            //leite das Ereignis weiter
            this.ErrorFired(this, e);
        }

        /// <summary>
        /// Löscht alle Barcode
        /// </summary>
        public void RemoveAll()
        {
            // There is no argument to check here. The helper's ErrorFired is wired to
            // Daten_ErrorFired before RemoveAll is called, so a failure inside the delete reaches
            // this object's subscribers.
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            mongoKeyBarcode.RemoveAll();
            return;
        }

        /// <summary>
        /// Lese aus der Datenbank alle Barcodes aus, die den Suchbegriff im Elementnamen enthalten.
        /// </summary>
        /// <param name="suche"></param>
        /// <returns></returns>
        public KeyBarcodeCollection AlleBarcodeMit(string suche)
        {
            // Only null is rejected, so an empty string still reaches the Mongo search. The
            // NoSearchParam event carries an empty detail text because there is no term to report.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.NoSearchParam, ""));
                return null;
            }

            // The collection comes straight from MongoKeyBarcode.AlleBarcodeMit. What it returns
            // for no match or for a database failure is decided there, and any error arrives
            // through Daten_ErrorFired.
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            KeyBarcodeCollection alleBarcodeMit = mongoKeyBarcode.AlleBarcodeMit(suche);
            return alleBarcodeMit;
        }

        /// <summary>
        /// Sucht die Barcodes, die dem Element mit der ID elementid gehören.
        /// </summary>
        /// <param name="suche"></param>
        /// <returns></returns>
        public KeyBarcodeCollection FindeBarcodeFuerElementId(string suche)
        {
            //pruefe auf plausible Daten
            if (suche == null)
            {
                // The argument is an element id, not a name fragment. A null id still produces the
                // same log text and NoSearchParam event as the name search in AlleBarcodeMit.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.NoSearchParam, ""));
                return null;
            }

            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            // The lookup runs through FindeBarcodeFuerElement on a helper that was wired for
            // errors just before, and its collection is returned without change.
            KeyBarcodeCollection alleBarcodeMit = mongoKeyBarcode.FindeBarcodeFuerElement(suche);
            return alleBarcodeMit;
        }


        /// <summary>
        /// Liest einen Barcode aus der Datenbank aus, der diesen gespeichert hat.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public KeyBarcode LeseBarcode(string barcode)
        {
            // Unlike the search methods, this check rejects the empty string as well as null, so a
            // single-record lookup never runs without barcode text.
            if (string.IsNullOrEmpty(barcode))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene barcode ist null.");
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.NoSearchParam, ""));
                return null;
            }
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            KeyBarcode keyBarcode = mongoKeyBarcode.LeseKeyBarcode(barcode);
            // A missing record counts as a failure here. The barcode text is logged on its own
            // line and passed as the detail of NoBarcodeFound, so subscribers learn which code was
            // not found.
            if (keyBarcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Barcode konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), barcode);
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.NoBarcodeFound, barcode));
                return null;
            }
            return keyBarcode;
        }

        /// <summary>
        /// Liefert alle vorhandenen Barcodes als einer nach Name sortierte Gruppe.
        /// </summary>
        /// <returns></returns>
        public KeyBarcodeCollection ListeAllerBarcode()
        {
            // This method does not sort. The collection and any order it has come from
            // AlleKeyBarcode as they are.
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            KeyBarcodeCollection allenKeyBarcodes = mongoKeyBarcode.AlleKeyBarcode();
            return allenKeyBarcodes;
        }


        /// <summary>
        /// Löschen eines Barcodes aus der Datenbank an Hand des Barcode-Textes.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool LoescheBarcode(string barcode)
        {
            // The result of LoescheKeyBarcode is not used, so true means only that the argument
            // was non-null and the delete call returned. Failures inside the delete reach callers
            // only through ErrorFired.
            if (barcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene barcode ist null.");
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.NoSearchParam, ""));
                return false;
            }
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            mongoKeyBarcode.LoescheKeyBarcode(barcode);
            return true;
        }

        /// <summary>
        /// Löschen aller Barcodes aus der Datenbank an Hand der ElementId
        /// </summary>
        /// <param name="elementid"></param>
        /// <returns></returns>
        public bool LoescheBarcodesFuerElement(string elementid)
        {
            // Follows the same contract as LoescheBarcode but removes every barcode that belongs
            // to one element id. A null id gives false and NoSearchParam.
            if (elementid == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene barcode ist null.");
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.NoSearchParam, ""));
                return false;
            }
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            mongoKeyBarcode.LoescheKeyBarcodesFuerElement(elementid);
            return true;
        }


        /// <summary>
        /// Schreibt den Barcode des Elementes in die Datenbank.
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="create"></param>
        /// <returns></returns>
        public bool SchreibeBarcode(KeyBarcode barcode, bool create)
        {
            // A null barcode is raised as EmptyBarcodeElement, unlike the NoSearchParam class the
            // lookup and delete methods use.
            if (barcode == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene barcode ist null.");
                this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.EmptyBarcodeElement, ""));
                return false;
            }
            MongoKeyBarcode mongoKeyBarcode = new MongoKeyBarcode();
            mongoKeyBarcode.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);
            // The create flag goes unchanged to SchreibeKeyBarcode. As with the deletes, true
            // reports only that the write call was made, and errors travel through ErrorFired.
            mongoKeyBarcode.SchreibeKeyBarcode(barcode, create);
            return true;
        }




       #region Verschlüsselung

        /// <summary>
        /// Erzeugt einen neuen Key für das Verschlüsseln der Barcodes
        /// </summary>
        /// <returns></returns>
        public bool CreateBarcodeKeyIfnotExists()
        {

            // The fixed profile id names the one record that holds the barcode IV and key. Every
            // method in this region reads or writes that same id, so the text must stay identical
            // in all of them.
            MongoKeyProfileData mkpd = new MongoKeyProfileData();
            mkpd.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);

            // If the record already exists, nothing is generated and the method returns true. New
            // random values are made only when the record is absent, so barcodes already encrypted
            // with the stored values stay readable.
            if (mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}") == null)
            {
                //erzeuge die Verschlüsselungsdaten von der Datei
                RSAFunctions rsafunc = new RSAFunctions();
                // Path and password come from PathAndFiles and the program options. A null
                // Certificate after loading is the only failure tested, and it returns false
                // before any value is generated.
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                // GetRandomKey supplies the IV bytes, which are encrypted with the certificate
                // into Base64 text for storage. Only that encrypted text is kept in the record.
                byte[] iv = rsafunc.GetRandomKey();
                string ivkeyenc = rsafunc.EncryptToBase64(iv);

                // A new RSAFunctions is loaded from the same file and checked again before the
                // second value. Every method here uses one freshly loaded instance for each
                // encrypt or decrypt step.
                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                // The key is drawn by the same GetRandomKey call as the IV and encrypted the same
                // way.
                byte[] key = rsafunc.GetRandomKey();
                string keyenc = rsafunc.EncryptToBase64(key);
                // The IV text is passed first and the key text second. Other methods read them
                // back from TxtFeld1 and TxtFeld2. Id is set to the fixed profile id so that
                // LeseProfil with that id finds this record on later reads.
                KeyProfileData kp = new KeyProfileData(ivkeyenc, keyenc) { Id = "{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}" };
                //speichere Barcode-Enc-Key in Datenbank
                mkpd.SchreibeKeyProfileData(kp, true);
            }


            // true also covers the case where the record already existed. A failed write inside
            // SchreibeKeyProfileData reaches callers only through ErrorFired.
            return true;

        }

        /// <summary>
        /// Liest aus einer Backup-Datei den aktuellen Barcode-KeyCrypt und den IV-Key.
        /// Usen nur in der Restore-Funktion.
        /// </summary>
        /// <returns></returns>
        public bool RestoreBarcodeData()
        {
            // The certificate is loaded before the restore file is opened, so a missing
            // certificate returns false without reading the file.
            MongoKeyProfileData mkpd = new MongoKeyProfileData();
            mkpd.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);

            //erzeuge die Verschlüsselungsdaten von der Datei
            RSAFunctions rsafunc = new RSAFunctions();
            rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
            if (rsafunc.Certificate == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                return false;
            }

            //Lese die Daten uas der Backupdatei aus.
            string ivstring;
            string keystring;
            string checkedstring;

            // The restore file is read as three lines of Base64: IV, then key, then check data.
            // This is the order BackupBarcodeCrypt writes. Any lines after the third are ignored.
            using (StreamReader sr = new StreamReader(PathAndFiles.RestoreBarcodeFile))
            {
                ivstring = sr.ReadLine();
                keystring = sr.ReadLine();
                checkedstring = sr.ReadLine();
            }
            // Convert.FromBase64String throws FormatException for text that is not Base64 and
            // ArgumentNullException for a missing line, because ReadLine returns null at end of
            // file. Neither exception is caught in this method.
            byte[] ivarray = Convert.FromBase64String(ivstring);
            byte[] keyarray = Convert.FromBase64String(keystring);
            byte[] checkedarray = Convert.FromBase64String(checkedstring);

            //die IV-Daten verschlüsseln
            string ivkeyenc = rsafunc.EncryptToBase64(ivarray);

            // The plain bytes from the file are encrypted again with the current certificate, so
            // the stored record has the same form CreateBarcodeKeyIfnotExists writes.
            rsafunc = new RSAFunctions();
            rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
            if (rsafunc.Certificate == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                return false;
            }
            //die Key-Daten verschlüsseln
            string keyenc = rsafunc.EncryptToBase64(keyarray);

            // The record is built with IV text first and key text second under the fixed id, the
            // same layout the other methods decrypt from TxtFeld1 and TxtFeld2.
            KeyProfileData kp = new KeyProfileData(ivkeyenc, keyenc) { Id = "{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}" };
            // create is true only when no record with the fixed id exists yet. Otherwise the write
            // goes to the existing id with create set to false.
            bool create = false;
            if (mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}") == null)
            {
                create = true;
            }
            //ausnahmsweise speichere ich die Daten einfv ab.
            //schreibe BarcodeKeys in Datenbank
            mkpd.SchreibeKeyProfileData(kp, create);

            // The restored values reach EncryptBarcode and DecryptBarcode only after
            // ReadBarcodeKeysIntoSingleton loads BaseSingle again, because those two methods never
            // read the record.
            return true;

        }

        /// <summary>
        /// Verschlüsselt ein Barcode
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public string EncryptBarcode(string barcode)
        {
            //erzeuge die Verschlüsselungsdaten von der Datei
            RSAFunctions rsafunc = new RSAFunctions();
            // A certificate that fails to load ends the call with null after logging and raising
            // BarcodeCertNotFound, before any IV or key is fetched.
            rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
            if (rsafunc.Certificate == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                return null;
            }

            // This method does not read the profile record. The IV and key come from BaseSingle,
            // which ReadBarcodeKeysIntoSingleton fills, so that call must come first.
            byte[] iv = Mongo.BaseSingle.GetBarCodeIV();
            if (iv == Array.Empty<byte>())
            {
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeIVEmpty, ""));
                return null;
            }
            // A second instance is loaded and checked before the key is fetched, following the
            // one-instance-per-step pattern of the other methods. EncryptToBase32 is then called
            // on this instance.
            rsafunc = new RSAFunctions();
            rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
            if (rsafunc.Certificate == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                return null;
            }
            byte[] key = Mongo.BaseSingle.GetBarCodeKey();
            if (key == Array.Empty<byte>())
            {
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                return null;
            }

            // The barcode text is encrypted with the BaseSingle key and IV and returned as Base32
            // text. DecryptBarcode reverses it with the same call pattern and the same BaseSingle
            // values.
            return rsafunc.EncryptToBase32(barcode, key, iv);
        }

        /// <summary>
        /// Entschlüsselt einen Barcode.
        /// </summary>
        /// <param name="encbarcode"></param>
        /// <returns></returns>
        public string DecryptBarcode(string encbarcode)
        {
            //erzeuge die Verschlüsselungsdaten von der Datei
            RSAFunctions rsafunc = new RSAFunctions();
            // Mirrors EncryptBarcode, with the same checks in the same order. Every failure
            // returns null, and the reason arrives only through ErrorFired.
            rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
            if (rsafunc.Certificate == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                return null;
            }
            // The IV and key again come from BaseSingle, not from the database, so this method
            // also depends on ReadBarcodeKeysIntoSingleton having run.
            byte[] iv = Mongo.BaseSingle.GetBarCodeIV();
            if (iv == Array.Empty<byte>())
            {
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeIVEmpty, ""));
                return null;
            }
            rsafunc = new RSAFunctions();
            rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
            if (rsafunc.Certificate == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                return null;
            }
            byte[] key = Mongo.BaseSingle.GetBarCodeKey();
            if (key == Array.Empty<byte>())
            {
                ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                return null;
            }

            // encbarcode goes unchanged to DecryptFromBase32 together with the key and IV, and its
            // result is returned as it is.
            return rsafunc.DecryptFromBase32(encbarcode, key, iv);
        }

        /// <summary>
        /// Der Barcodekey wird für das Drucken verschlüsselt und an die 
        /// Drucksroutine übergeben.
        /// Ist der Key nicht vorhanden, dann wird er erzeugt.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public string EncryptBarcodeForReport(string barcode)
        {
            //Lese die Barcode-Key-Daten aus.
            MongoKeyProfileData mkpd = new MongoKeyProfileData();
            // This path reads the encrypted record directly instead of BaseSingle, so it works
            // even before ReadBarcodeKeysIntoSingleton has run.
            mkpd.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
            KeyProfileData kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            // A missing record triggers CreateBarcodeKeyIfnotExists and a second read, and the
            // bool result of the creation is ignored. If the record is still absent, the method
            // skips to the final null without raising an event of its own.
            if (kpd == null)
            {
                CreateBarcodeKeyIfnotExists();
                kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            }
            //hole Daten  falls key neu erzeugt wird.
            if (kpd != null)
            {
                //entschlüssle den IV-Key zuerst
                RSAFunctions rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return null;
                }
                // TxtFeld1 holds the IV that the certificate encrypted into Base64, and
                // DecryptFromBase64 turns it back into raw bytes.
                byte[] iv = rsafunc.DecryptFromBase64(kpd.TxtFeld1);
                if(iv == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeIVEmpty, ""));
                    return null;
                }

                //Key entschlüsseln
                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return null;
                }
                // TxtFeld2 holds the key, decrypted with a freshly loaded instance just as the IV
                // was.
                byte[] key = rsafunc.DecryptFromBase64(kpd.TxtFeld2);
                if (key == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                    return null;
                }

                // The barcode is encrypted with the values just decrypted from the record, using
                // the same EncryptToBase32 call that EncryptBarcode uses.
                return rsafunc.EncryptToBase32(barcode, key, iv);
            }
            // This is reached only when no record exists even after the creation attempt.
            return null;
        }

        /// <summary>
        /// Erzeugt eine Sicherungsdatei der Barcode-Sicherheitsschlüssel.
        /// </summary>
        /// <returns></returns>
        public bool BackupBarcodeCrypt()
        {
            //Trage nur ein wenn noch keine Datei vorhanden


            if (File.Exists(PathAndFiles.BarcodeBackupFile))
            {
                // An existing backup file is never overwritten, and the method returns true at
                // once. The file therefore keeps the values from the run that created it, and
                // VerifyBackupBarcode is what detects later differences.
                return true;
            }

            //Lese die Barcode-Key-Daten aus.
            MongoKeyProfileData mkpd = new MongoKeyProfileData();
            mkpd.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
            // Same read-or-create sequence as EncryptBarcodeForReport. If the record is absent
            // after creation, no file is written and true is still returned.
            KeyProfileData kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            if (kpd == null)
            {
                CreateBarcodeKeyIfnotExists();
                kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            }
            //hole Daten  falls key neu erzeugt wird.
            if (kpd != null)
            {
                //entschlüssle den IV-Key zuerst
                RSAFunctions rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                // The IV is decrypted first and the key second, each with its own freshly loaded
                // certificate instance.
                byte[] iv = rsafunc.DecryptFromBase64(kpd.TxtFeld1);
                if (iv == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeIVEmpty, ""));
                    return false;
                }

                //Key entschlüsseln
                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                byte[] key = rsafunc.DecryptFromBase64(kpd.TxtFeld2);
                if (key == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                    return false;
                }

                //Prüfdaten entschlüsseln
                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                byte[] checkdata = rsafunc.DecryptFromBase64(kpd.TxtFeld2);
                if (checkdata == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                    return false;
                }


                //schreibe die Sicherungsdatei
                string outiv = Convert.ToBase64String(iv);
                string outkey = Convert.ToBase64String(key);
                string outcheck = Convert.ToBase64String(checkdata);
                // The file holds the decrypted raw bytes as Base64, not the certificate-encrypted
                // text of the record, which is why RestoreBarcodeData encrypts them again. The
                // line order IV, key, check data matches what RestoreBarcodeData and
                // VerifyBackupBarcode read.
                using (StreamWriter sw = new StreamWriter(PathAndFiles.BarcodeBackupFile))
                {
                    sw.WriteLine(outiv);
                    sw.WriteLine(outkey);
                    sw.WriteLine(outcheck);
                }
            }

            // true is returned both after writing the file and when no record could be read or
            // created.
            return true;

        }

        /// <summary>
        /// Vergleicht die Sicherungsdatei der Barcodedaten tagf
        /// </summary>
        /// <returns></returns>
        public void VerifyBackupBarcode()
        {
            //Lese die Barcode-Key-Daten aus.
            MongoKeyProfileData mkpd = new MongoKeyProfileData();
            // The method returns nothing, so every outcome arrives through ErrorFired. No event
            // means the file matched or the record could not be found even after the creation
            // attempt.
            mkpd.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
            KeyProfileData kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            if (kpd == null)
            {
                CreateBarcodeKeyIfnotExists();
                kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            }
            //hole Daten  falls key neu erzeugt wird.
            if (kpd != null)
            {
                //entschlüssle den IV-Key zuerst
                RSAFunctions rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return;
                }
                // The values from the record are decrypted with the same steps as in
                // BackupBarcodeCrypt, so they are compared in the same raw form the backup holds.
                byte[] iv = rsafunc.DecryptFromBase64(kpd.TxtFeld1);
                if (iv == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeIVEmpty, ""));
                    return;
                }

                //Key entschlüsseln
                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return;
                }
                byte[] key = rsafunc.DecryptFromBase64(kpd.TxtFeld2);
                if (key == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                    return;
                }

                //Prüfdaten entschlüsseln
                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return;
                }
                byte[] checkdata = rsafunc.DecryptFromBase64(kpd.TxtFeld2);
                if (checkdata == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                    return;
                }

                // The backup file is looked for only after the record values have decrypted. Its
                // absence is raised as BarcodeBackupNotFound.
                if(!File.Exists(PathAndFiles.BarcodeBackupFile))
                {
                    this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeBackupNotFound, ""));
                    return;
                }

                string ivstring;
                string keystring;
                string checkstring;

                //Backupdatei lesen
                using (StreamReader sr = new StreamReader(PathAndFiles.BarcodeBackupFile))
                {
                    // The file is read as the same three lines BackupBarcodeCrypt writes: IV, key
                    // and check data.
                    ivstring = sr.ReadLine();
                    keystring = sr.ReadLine();
                    checkstring = sr.ReadLine();
                }
                // Text in the file that is not valid Base64, or a missing line, throws from
                // Convert.FromBase64String. That exception is not turned into an ErrorFired event.
                byte[] ivarray = Convert.FromBase64String(ivstring);
                byte[] keyarray = Convert.FromBase64String(keystring);
                byte[] checkarray = Convert.FromBase64String(checkstring);

                // SequenceEqual compares the length and then each byte in order. A file with one
                // changed byte, or from a different record, therefore counts as different.
                bool ivok = ivarray.SequenceEqual(iv);
                bool keyok = keyarray.SequenceEqual(key);
                bool checkok = checkarray.SequenceEqual(checkdata);

                // The results are checked IV first, then key, then check data, and the first
                // mismatch ends the method. One call raises at most one BarcodeBackupDiffers
                // event, and its detail text names the part.
                if(!ivok)
                {
                    this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeBackupDiffers, "IV"));
                    return;
                }
                if(!keyok)
                {
                    this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeBackupDiffers, "key"));
                    return;
                }
                if(!checkok)
                {
                    this.ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeBackupDiffers, "key"));
                    return;
                }
            }


            return;

        }


        #region BarcodeKands


        /// <summary>
        /// Lese die verschlüsselten Key für den Singelton.
        /// ein
        /// </summary>
        /// <returns></returns>
        public bool ReadBarcodeKeysIntoSingleton()
        {
            // Reads the record, creating it when missing, and stores the decrypted IV and key in
            // BaseSingle, where EncryptBarcode and DecryptBarcode look for them.
            MongoKeyProfileData mkpd = new MongoKeyProfileData();
            mkpd.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
            KeyProfileData kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            if (kpd == null)
            {
                CreateBarcodeKeyIfnotExists();
                kpd = mkpd.LeseProfil("{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}");
            }
            //hole Daten  falls key neu erzeugt wird.
            if (kpd != null)
            {
                //erzeuge die Verschlüsselungsdaten von der Datei
                RSAFunctions rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                // The IV comes from TxtFeld1 and the key from TxtFeld2, decrypted with the
                // certificate exactly as in EncryptBarcodeForReport.
                byte[] iv = rsafunc.DecryptFromBase64(kpd.TxtFeld1);
                if (iv == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeIVEmpty, ""));
                    return false;
                }
                //in singelton übertragen

                rsafunc = new RSAFunctions();
                rsafunc.GetEncryptionCertificateFromFile(PathAndFiles.BarcodeCertFileName, BarcodeCertPassword);
                if (rsafunc.Certificate == null)
                {
                    LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.");
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeCertNotFound, ""));
                    return false;
                }
                byte[] key = rsafunc.DecryptFromBase64(kpd.TxtFeld2);
                if (key == Array.Empty<byte>())
                {
                    ErrorFired(this, new KeyErrorEventArg(DatenbankErrorClasses.BarcodeKeyEmpty, ""));
                    return false;
                }
                // Both setters run only after both values decrypted without an early return, so
                // this method never leaves BaseSingle with a new IV beside an old key.
                BaseSingle.SetBarCodeIV(iv);
                BaseSingle.SetBarCodeKey(key);
            }




            // true is returned also when no record exists after the creation attempt. BaseSingle
            // then keeps whatever values it held before.
            return true;

        }
        #endregion

        #endregion

        /// <summary>
        /// Das Event, wenn das Event emittiert wird.
        /// </summary>
        /// <param name="error"></param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Lets code outside the class raise ErrorFired with this object as the sender, the
            // same sender that Daten_ErrorFired uses for forwarded errors.
            ErrorFired?.Invoke(this, error);
        }
    }
}
