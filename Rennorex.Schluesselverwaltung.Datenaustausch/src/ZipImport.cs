/*
 * Imports data from a zip archive whose entries are recognised by fixed entry names.
 * ListZipContent fills Directory with an item for each recognised name and gives it a localised
 * title. PrepareImport then reads a key from one plain-text entry, decrypts each chosen entry with
 * it and passes the text to the CSV importer that DoImports picks for that name. Failures are
 * reported through OnError, and each handled entry through OnProgress with the TaskDetails its
 * importer returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ZipImport
    {
        /// <summary>
        /// Supplies the localised titles that FillStructure gives to recognised entries.
        /// </summary>
        private Texte.Laden texte;

        /// <summary>
        /// Rebuilt by ListZipContent; holds one CheckedString for each archive entry that
        /// FillStructure recognises, in archive order.
        /// </summary>
        public ObservableCollection<CheckedString> Directory { get; set; }

        /// <summary>
        /// Raised through Error with a text key and the failing method, for example when the key
        /// entry cannot be read.
        /// </summary>
        public event EventHandler<FehlerEventArgs> OnError;

        public event EventHandler<ProgressEventArgs> OnProgress;

        public ZipImport()
        {
            Directory = new ObservableCollection<CheckedString>();
            texte = new Texte.Laden();
        }

        public bool PrepareImport(string fileName,
            IEnumerable<CheckedString> list)
        {
            // The key entry is read without decryption, so the last argument plays no part here;
            // its whole text becomes the password for every decryption later in this call.
            var secload = GetDataFromZip(fileName, "bd928aa7-2172-45f2-b46e-a2c0839b78f7", false,"xdfsdfsdfsdf" );
            // A missing archive or key entry makes GetDataFromZip return null, which ends the call
            // with false before DatenbankKeyZuordnung.RemoveAll or any import runs.
            if (string.IsNullOrWhiteSpace(secload)) 
            {
                Error(new FehlerEventArgs("EVENTTESTFEHLER", "ImportZip:PrepareImport"));
                return false;
            }

            var checkedList = new ObservableCollection<CheckedString>();
            // Every given element is marked as checked and not overwritable whatever its previous
            // state, so each one is imported and each importer runs with CanOverwrite false.
            foreach (var element in list)
            {
                element.IsChecked = true;
                element.CanOverwrite = false;
                checkedList.Add(element);
            }
            
            // Runs once, after the key has been read and before the first entry is imported.
            DatenbankKeyZuordnung.RemoveAll();
            foreach (var element in checkedList)
            {
                if(!element.IsChecked) continue;

                if (VerifyHash(fileName,element.Dateiname, secload))
                {
                    // The entry is decrypted with the key and passed to DoImports; an entry that
                    // is missing or fails to decrypt reaches the importer as null.
                    var daten = GetDataFromZip(fileName, element.Dateiname, true, secload);
                    var details = DoImports(element.Dateiname, daten, element.CanOverwrite);
                    // One progress event per handled entry, carrying the importer's details and
                    // the entry's title.
                    Progress(new ProgressEventArgs(details, element.Titel));
                }
                else
                {
                    Error(new FehlerEventArgs("EVENTFEHLERHASHWRONG", "ImportZip:PrepareImport",element.Titel));
                }
            }
            // True only means the key entry was read; the outcome of each entry is not reflected
            // in the return value.
            return true;
        }

        public bool ListZipContent(string zipfile)
        {
            // Cleared first, so after an exception Directory holds only the entries added before
            // it.
            Directory.Clear();
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zipfile))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Only the entry's file name, without any folder part, is matched;
                        // unrecognised names give null and are left out.
                        var cs = FillStructure(entry.Name);
                        if(cs!=null)
                            Directory.Add(cs);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while opening or reading the archive is reported only as false.
                return false;
            }

            return true;
        }

        public bool VerifyHash(string zipfile, string importfile,string secload)
        {
            return true;
        }

    public string GetHashCode(string zipfile, string importfile, string secload)
        {
            // Reads and decrypts the entry named by the import name followed by the suffix shown;
            // returns null in the same cases as GetDataFromZip.
            return GetDataFromZip(zipfile, importfile + "XXXX-0001", true, secload);
        }

        public int GetDataCount(string zipfile, string importfile, string secload)
        {
            var ct = GetDataFromZip(zipfile, importfile + "-XXXX-0000", true, secload);
            // Gives -1 when the count entry is missing, cannot be decrypted (null fails TryParse)
            // or is not an integer; a text of "42" gives 42.
            if (!int.TryParse(ct, out var res))
                return -1;
            return res;
        }

        public string GetDataFromZip(string zipfile, string importfile, bool decrypt, string secload)
        {
            string ciphertext;
            try
            {
                using (var archive = ZipFile.Open(zipfile, ZipArchiveMode.Read))
                {
                    // GetEntry returns null for an unknown name, so Open then throws; that
                    // exception, like one for a missing archive, is caught below and turns into
                    // null.
                    using (var reader = new StreamReader(archive.GetEntry(importfile).Open()))
                    {
                        ciphertext = reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            string data;
            try
            {
                // With decrypt false the raw entry text is returned unchanged; otherwise a
                // decryption failure also becomes null, so callers cannot tell a missing entry
                // from a wrong key.
                data = decrypt? AesThenHmac.SimpleDecryptWithPassword(ciphertext,secload,0): ciphertext;
            }
            catch (Exception)
            {
                return null;
            }

            return data;
        }

        private TaskDetails ImportPersonen(string daten, bool canOverwrite)
        {
            // Each import helper builds a fresh importer, sets CanOverwrite, runs it on the
            // decrypted text and returns the importer's Details; the single-entity helpers pass
            // false as the second argument, the two assignment helpers true.
            var i = new ImportKeyPersonCsv {CanOverwrite = canOverwrite};
            i.ExecuteString(daten,false);
            return i.Details;
        }

        private TaskDetails ImportEntleihe(string daten, bool canOverwrite)
        {
            var i = new ImportKeyEntleiheCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportSchluessel(string daten, bool canOverwrite)
        {
            var i = new ImportKeySchluesselCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }
        
        private TaskDetails ImportZylinder(string daten, bool canOverwrite)
        {
            var i = new ImportKeyZylinderCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportAnlagen(string daten, bool canOverwrite)
        {
            var i = new ImportKeyAnlageCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportLiegenschaften(string daten, bool canOverwrite)
        {
            var i = new ImportKeyLiegenschaftCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportObjekte(string daten, bool canOverwrite)
        {
            var i = new ImportKeyObjektCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportZuordnung(string daten, bool canOverwrite, KeyMatrix matrix)
        {
            // PlanMatrix hands the importer the KeyMatrix kind of the pairs in this entry.
            var i = new ImportKeyZuordnungCsv { CanOverwrite = canOverwrite, PlanMatrix = matrix};
            i.ExecuteString(daten, true);
            return i.Details;
        }
        private TaskDetails ImportZuordnungSPlan(string daten, bool canOverwrite)
        {
            // Unlike ImportZuordnung, no PlanMatrix is set and ExecuteStringSPlan is called
            // instead of ExecuteString.
            var i = new ImportKeyZuordnungCsv { CanOverwrite = canOverwrite};
            i.ExecuteStringSPlan(daten, true);
            return i.Details;
        }

        private TaskDetails ImportTueren(string daten, bool canOverwrite)
        {
            var i = new ImportKeyTuerCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportSchluesselkasten(string daten, bool canOverwrite)
        {
            var i = new ImportKeySchluesselkastenCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }

        private TaskDetails ImportSchliessanlagen(string daten, bool canOverwrite)
        {
            var i = new ImportKeySchliessanlageCsv { CanOverwrite = canOverwrite };
            i.ExecuteString(daten, false);
            return i.Details;
        }


        /// <summary>
        /// Maps a known entry name to a CheckedString holding that name and a localised title, and
        /// any other name to null. It recognises more names than DoImports has cases for; for those
        /// extra names DoImports returns its default details.
        /// </summary>
        private CheckedString FillStructure(string name)
        {
            var cs = new CheckedString();
            switch (name)
            {
                case "c9885ad7-840d-49c4-9dd3-810bfb2d648b":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltAnlagen");
                    break;
                case "3a0edc95-8d77-4ef4-9c3e-9899f9224831":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltAnlagenzuordnung");
                    break;
                case "46ca7135-d07d-4af4-97a5-17c87c87410b":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltBelegverzeichnis");
                    break;
                case "0a7645e0-cd35-4709-aed3-7f0c5cda3e30":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltBestand");
                    break;
                case "da02bcd2-bffa-40ca-803d-9d32b85d94c2":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltEntleihen");
                    break;
                case "aaed62b7-b106-4829-8034-d675482fb3a5":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltlgplan");
                    break;
                case "c35d21d9-0ef5-4805-bb95-a7886316656c":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltliegenschaften");
                    break;
                case "a93b03a1-9224-410d-9c91-2763922ac08c":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltlageplaene");
                    break;
                case "2d435780-8320-44e0-9756-a402b9a6b123":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltlageplanzuordnung");
                    break;
                case "77c80727-8e9d-4279-87a3-94fa9c1c9c0c":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltloplan");
                    break;
                case "29ddffaa-0549-41b1-950c-6529c70ee925":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltObjekte");
                    break;
                case "6bce588a-f192-43da-8380-d3aa85085191":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltPersonen");
                    break;
                case "17d5ce28-e4b1-4be5-9321-36a91048f16f":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltPersonenzuordnung");
                    break;
                case "cf70fc01-b380-474f-8da9-407b556748d1":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltRueckgaben");
                    break;
                case "b7de665ec-0b7e-415c-8814-5f35e49cc82":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltSchliessanlagen");
                    break;
                case "2dc91346-9084-49c1-beaf-a9f2cc190679":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltSchluessel");
                    break;
                case "fd0052bb-0f8f-4ea2-9c75-014deff250ff":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltSchluesselkasten");
                    break;
                case "40e0be5a-8de8-464b-9bbd-0d052083daf0":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltSKiste");
                    break;
                case "2363f288-b0dc-404e-b40e-dfc3e4943671":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltSchliessplan");

                    break;
                case "aedc2c04-8fd2-443e-864b-658b36b106b7":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltTueren");
                    break;
                case "f60d9df5-b57e-441f-ba18-de596ec6f4a8":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltTuerenzuordnung");
                    break;
                case "0723701f-2922-42f7-8648-35d43dc422c3":
                    cs.Dateiname = name;
                    cs.Titel = texte.LokalisierterText("ImportAltZylinder");
                    break;
                default:
                    cs = null;
                    break;
            }
            return cs;
        }

        private TaskDetails DoImports(string name, string daten, bool canOverwrite)
        {
            // Returned unchanged for any name not matched below, including names FillStructure
            // lists but that have no importer here.
            var t = new TaskDetails(-1, -1);
            switch (name)
            {
                case "c9885ad7-840d-49c4-9dd3-810bfb2d648b":
                    t = ImportAnlagen(daten, canOverwrite);
                    break;
                case "3a0edc95-8d77-4ef4-9c3e-9899f9224831":
                    // Assignment entries all go to the same CSV importer and differ only in the
                    // KeyMatrix kind passed along with them.
                    t = ImportZuordnung(daten, canOverwrite, KeyMatrix.ZylinderSchliessanlage);
                    break;
                case "da02bcd2-bffa-40ca-803d-9d32b85d94c2":
                    t = ImportEntleihe(daten, canOverwrite);
                    break;
                case "aaed62b7-b106-4829-8034-d675482fb3a5":
                    t = ImportZuordnung(daten, canOverwrite, KeyMatrix.SchliessanlageObjekt);
                    break;
                case "c35d21d9-0ef5-4805-bb95-a7886316656c":
                    t = ImportLiegenschaften(daten, canOverwrite);
                    break;
                case "77c80727-8e9d-4279-87a3-94fa9c1c9c0c":
                    t = ImportZuordnung(daten, canOverwrite, KeyMatrix.ObjektAnlage);
                    break;
                case "29ddffaa-0549-41b1-950c-6529c70ee925":
                    t = ImportObjekte(daten, canOverwrite);
                    break;
                case "6bce588a-f192-43da-8380-d3aa85085191":
                    t = ImportPersonen(daten, canOverwrite);
                    break;
                case "17d5ce28-e4b1-4be5-9321-36a91048f16f":
                    t = ImportZuordnung(daten, canOverwrite, KeyMatrix.Schliessplan);
                    break;
                case "b7de665ec-0b7e-415c-8814-5f35e49cc82":
                    t = ImportSchliessanlagen(daten, canOverwrite);
                    break;
                case "2dc91346-9084-49c1-beaf-a9f2cc190679":
                    t = ImportSchluessel(daten, canOverwrite);
                    break;
                case "fd0052bb-0f8f-4ea2-9c75-014deff250ff":
                    t = ImportSchluesselkasten(daten, canOverwrite);
                    break;
                case "2363f288-b0dc-404e-b40e-dfc3e4943671":
                    t = ImportZuordnung(daten, canOverwrite, KeyMatrix.SchluesselSchliessanlage);
                    break;
                case "aedc2c04-8fd2-443e-864b-658b36b106b7":
                    t = ImportTueren(daten, canOverwrite);
                    break;
                case "f60d9df5-b57e-441f-ba18-de596ec6f4a8":
                    t = ImportZuordnung(daten, canOverwrite, KeyMatrix.ZylinderTuer);
                    break;
                case "0723701f-2922-42f7-8648-35d43dc422c3":
                    t = ImportZylinder(daten, canOverwrite);
                    break;
                default:

                    return t;
            }
            return t;
        }

        protected void Error(FehlerEventArgs e)
        {
            // copy to a temporary variable to be thread-safe 
            EventHandler<FehlerEventArgs> handler = OnError;
            handler?.Invoke(this, e);
        }
        protected void Progress(ProgressEventArgs e)
        {
            // copy to a temporary variable to be thread-safe 
            EventHandler<ProgressEventArgs> handler = OnProgress;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Returns the SHA-256 of the UTF-8 bytes of text as 64 uppercase hex digits without
        /// separators: BitConverter gives pairs like "3F-A0" and the Replace turns that into
        /// "3FA0". Null or empty text gives an empty string rather than the hash of zero bytes.
        /// </summary>
        public string GetStringSha256Hash(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            using (var sha = new SHA256Managed())
            {
                var textData = Encoding.UTF8.GetBytes(text);
                var hash = sha.ComputeHash(textData);
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
