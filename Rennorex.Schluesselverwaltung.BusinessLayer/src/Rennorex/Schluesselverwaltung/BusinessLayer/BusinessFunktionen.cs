/*
 * Serves as one entry point for the user interface into keys, cylinders, assignments, documents,
 * CSV import and export, stored files and startup. Static members build a new worker or database
 * helper for each call and forward to it, keeping no state between calls. Instance members share
 * five workers made in the constructor, and the import worker's error and progress events, like
 * those of the database helpers, are passed on through this class's own events. DatenbankStarten
 * fills the singleton program details and current user that Details and GetUserDetails later read
 * back. Each list-assignment method returns a background task that deletes every assignment of one
 * type for a target and then writes the new set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.Abfragen;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Instance members share the worker objects created in the constructor, so one instance keeps
    /// a single set of event subscriptions. Static members create their helpers fresh on every call
    /// and hold nothing between calls.
    /// </summary>
    public class BusinessFunktionen
    {
        /// <summary>
        /// Writes the CSV exports; every ExportAlle…Csv method hands back this worker's Task
        /// unchanged.
        /// </summary>
        private BusinessExport export;

        /// <summary>
        /// The only importer whose OnError and OnProgress are wired to this class, so only its
        /// failures reach FehlerFired and OnProgress. The importers made inside DoImportDemoData
        /// and DoImportFromBigKey have no handlers attached here.
        /// </summary>
        private BusinessImport import;
        /// <summary>
        /// File store used for single and bulk delete, download, export and import of stored files,
        /// and report download; its ErrorFired is passed on through Daten_ErrorFired.
        /// </summary>
        private DatenbankDateiManagement myDatenManagement;
        /// <summary>
        /// Worker for key issue, return, intake and disposal on the instance side; the receipt
        /// methods call the static members of the same class instead.
        /// </summary>
        private BusinessSchluesselBewegung schluesselbewegung;
        /// <summary>
        /// Cylinder counterpart of the key movement worker, used the same way by the instance
        /// members below.
        /// </summary>
        private BusinessZylinderBewegung zylinderbewegung;

        /// <summary>
        /// Raised for KeyErrorEventArg errors coming from the file store, Datenfunktionen and the
        /// barcode helper during DatenbankStarten.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;
        /// <summary>
        /// Raised for FehlerEventArgs from the import worker and, after conversion in
        /// MigrateFehler, from the snapshot run in StartMigration.
        /// </summary>
        public event EventHandler<FehlerEventArgs> FehlerFired;
        /// <summary>
        /// Passes on the import worker's progress reports with this instance as sender.
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgress;

        /// <summary>
        /// Has the same parameter list as a handler for ErrorFired.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        ///     ReceivedError
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Raises the event again with this facade as sender, so subscribers never see the
            // inner database object; with no subscribers the null-conditional call does nothing.
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        ///     Der Konstruktor
        /// </summary>
        public BusinessFunktionen()
        {
            // The file store is created first and subscribed at once, so every file operation made
            // through this instance can report errors.
            myDatenManagement = new DatenbankDateiManagement();
            myDatenManagement.ErrorFired += Daten_ErrorFired;

            schluesselbewegung = new BusinessSchluesselBewegung();
            zylinderbewegung = new BusinessZylinderBewegung();
            // The import worker is created last and its OnError and OnProgress are hooked to
            // ImportError and ImportProgress, which feed FehlerFired and OnProgress.
            export = new BusinessExport();

            import = new BusinessImport();
            import.OnError += ImportError;
            import.OnProgress += ImportProgress;
        }


        /// <summary>
        ///     Fehler abfangen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FehlerAbfangen(object sender, FehlerEventArgs e)
        {
            // Passes the error on with this instance as sender in place of the original sender.
            FehlerFired(this, e);
        }

        /// <summary>
        ///     Import handled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fehler"></param>
        private void ImportError(object sender, FehlerEventArgs fehler)
        {
            // Goes through the virtual Error method rather than raising FehlerFired directly, so a
            // subclass overriding Error also sees import failures.
            Error(fehler);
        }

        /// <summary>
        ///     Import handled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="progress"></param>
        private void ImportProgress(object sender, ProgressEventArgs progress)
        {
            // Goes through the virtual Progress method for the same reason as ImportError, so
            // overrides see every import progress report.
            Progress(progress);
        }

        /// <summary>
        /// Reads the program details that DatenbankStarten stored with
        /// BusinessSingleton.SetDetails; it reflects whatever was last set there.
        /// </summary>
        public static ProgramDetails Details => BusinessSingleton.GetDetails;

        public static string GetLogFileName => LogMain.GetLogFileName();


        public static string ProgrammTitle => DatenbankHelper.ProgrammTitle;

        public static bool AnlageEinerLiegenschaftZuordnen(KeyAnlage anlage, KeyLiegenschaft liegenschaft)
        {
            // A new assignment worker per call; the bool result comes straight from
            // AnlageZuLiegenschaftZuordnen.
            var z = new BusinessZuordnungenAnlage();
            return z.AnlageZuLiegenschaftZuordnen(anlage, liegenschaft);
        }

        /// <summary>
        ///     Prüfe ob Datenbank leer
        /// </summary>
        /// <returns></returns>
        public static bool CheckForEmptyDatabase()
        {
            // Counts as empty only when both counts are zero: no keys and three persons gives
            // false, and no keys and no persons gives true.
            if (DatenbankKeySchluessel.CountAllSchluessel() == 0 && DatenbankKeyPerson.CountAllPerson() == 0)
                return true;
            return false;
        }

        public static void CreateUserLocalanguageFileEn()
        {
            // The file is created only when it is missing, so an existing user language file is
            // never overwritten.
            if (!File.Exists(PathAndFiles.UserLocalLanguageFileEn))
                using (var fs = File.Create(PathAndFiles.UserLocalLanguageFileEn))
                {
                    // Add some text to file
                    var title = new UTF8Encoding(true).GetBytes("  ");
                    // Passing true to UTF8Encoding only affects GetPreamble, not GetBytes, so the
                    // new file holds exactly the two space bytes and no byte order mark.
                    fs.Write(title, 0, title.Length);
                }
        }

        public static string DocumentFehlerToText(DokumentenFehlercode code)
        {
            // Joins the code's description and the enum member name; a description "X" for member
            // Y gives "X Detail: Y".
            return string.Format("{0} Detail: {1}", code.GetDescription(), code);
        }

        public static void DoImportDemoData()
        {
            // A separate importer with no error or progress handlers, so problems during the demo
            // import do not surface through this class's events.
            var imp = new BusinessImport();
            imp.ImportDemoData();
        }

        public static void DoImportFromBigKey(string bigkeyfolder)
        {
            var imp = new BusinessImport();
            // Uses its own unwired importer like DoImportDemoData and passes false as the second
            // argument.
            imp.ImportFromBigKey(bigkeyfolder, false);
        }

        /// <summary>
        /// A new export helper per call builds the list entries that are offered for export.
        /// </summary>
        public static ObservableCollection<KeyGalleryListItem> ExportListenWerte()
        {
            return new DatenbankKeyExport().ExportListenWerte();
        }

        public static KundenMatrix GetMatrix()
        {
            // Forwards to Datenfunktionen.GetMatrix and returns its result as is.
            return Datenfunktionen.GetMatrix();
        }

        public static KeyUserContext GetUserDetails()
        {
            // Returns the user that DatenbankStarten placed in the singleton, including the
            // mandant set there.
            return BusinessSingleton.GetCurrentUser;
        }

        public static ObservableCollection<KeyGalleryListItem> ImportListenWerte()
        {
            // Import counterpart of ExportListenWerte, built the same way from a fresh helper.
            return new DatenbankKeyImport().ImportListenWerte();
        }

        public static KeyLageplanElementCollection LageplanElementeEinesLageplans(string lageplan)
        {
            // The lageplan string selects which plan's elements are read;
            // SchreibeLageplanElementeListe writes with the same key.
            return DatenbankKeyLageplanElement.LageplanElementeEinesLageplans(lageplan);
        }

        public static bool ObjektEinerAnlageZuordnen(KeyObjekt objekt, KeyAnlage anlage)
        {
            var z = new BusinessZuordnungenObjekt();
            // Fresh worker per call; its boolean result is returned unchanged.
            return z.ObjektZuAnlageZuordnen(objekt, anlage);
        }

        public static bool PersonEinObjektZuordnen(KeyPerson person, KeyObjekt objekt)
        {
            var z = new BusinessZuordnungenPerson();
            // Fresh worker per call, the single-item counterpart of
            // ListePersonenEinemObjektZuordnen.
            return z.PersonZuObjektZuordnen(person, objekt);
        }

        public static ObservableCollection<KeyGalleryListItem> ReportCylinderListenWerte()
        {
            // All four report lists below use a new DatenbankKeyReports each time and differ only
            // in the method called.
            return new DatenbankKeyReports().ZylinderListenWerte();
        }

        public static ObservableCollection<KeyGalleryListItem> ReportOtherListenWerte()
        {
            return new DatenbankKeyReports().OtherListenWerte();
        }

        public static ObservableCollection<KeyGalleryListItem> ReportSchliessplanWerte()
        {
            return new DatenbankKeyReports().SchliessplanWerte();
        }


        public static ObservableCollection<KeyGalleryListItem> ReportSchluesselListenWerte()
        {
            return new DatenbankKeyReports().SchluesselListenWerte();
        }


        public static bool RueckgabeDatumVeraendern(KeyCompound entleihe, DateTime neuesDatum, bool dauerleihe)
        {
            // Passes the loan, the new date and the dauerleihe flag unchanged to the static
            // movement method.
            return BusinessSchluesselBewegung.RueckgabeDatumVeraendern(entleihe, neuesDatum, dauerleihe);
        }

        public static bool SchluesselAusgabeBelegErstellen(KeyAusgabeBelegInformationen informationen,
            string templateFileName, string fileName)
        {
            // Only the person from informationen is passed, and the callee takes fileName before
            // templateFileName, the reverse of this method's parameter order.
            return BusinessSchluesselBewegung.ErstellenSchluesselAusgabeBeleg(informationen.Person, fileName,
                templateFileName);
        }

        public static bool SchluesselAusgabeBelegErstellenDetail(KeyAusgabeBelegInformationen informationen,
            string templateFileName, string fileName)
        {
            // Passes the whole information object, choosing the other overload of
            // ErstellenSchluesselAusgabeBeleg, again with fileName before templateFileName.
            return BusinessSchluesselBewegung.ErstellenSchluesselAusgabeBeleg(informationen, fileName,
                templateFileName);
        }

        public static bool SchluesselAusgabeBelegErstellenFromCollection(IEnumerable<KeySchluesselEntleihe> informationen,
            string templateFileName, bool createPdf)
        {
            // Builds receipts for many loans from one template; createPdf is passed on untouched.
            return BusinessSchluesselBewegung.ErstellenSchluesselAusgabeBelegFromCollection(informationen,
                templateFileName,
                createPdf);
        }

        public static bool SchluesselEinemSchluesselkastenZuordnen(KeySchluessel schluessel,
            KeySchluesselkasten schluesselkasten)
        {
            //wähle neue Zuordnung
            var z = new BusinessZuordnungenSchluessel();
            // Fresh worker per call; all three key assignment methods here follow this pattern
            // with different target types.
            return z.SchluesselZuSchluesselkastenZuordnen(schluessel, schluesselkasten);
        }

        public static bool SchluesselEinemZylinderZuordnen(KeySchluessel schluessel, KeyZylinder zylinder)
        {
            //wähle neue Zuordnung
            var z = new BusinessZuordnungenSchluessel();
            // Single-key counterpart of ListeSchluesselEinemZylinderZuordnen.
            return z.SchluesselZuZylinderZuordnen(schluessel, zylinder);
        }

        public static bool SchluesselEinerSchliessanlageZuordnen(KeySchluessel schluessel,
            KeySchliessanlage schliessanlage)
        {
            //wähle neue Zuordnung
            var z = new BusinessZuordnungenSchluessel();
            // Single-key counterpart of ListeSchluesselEinerSchliessanlageZuordnen.
            return z.SchluesselZuSchliessanlageZuordnen(schluessel, schliessanlage);
        }

        public static bool SchluesselRueckgabeBelegErstellenFromCollection(IEnumerable<KeySchluesselRueckgabe> informationen,
            string templateFileName, bool createPdf)
        {
            // Return counterpart of SchluesselAusgabeBelegErstellenFromCollection, with the same
            // argument order.
            return BusinessSchluesselBewegung.ErstellenSchluesselRueckgabeBelegFromCollection(informationen,
                templateFileName,
                createPdf);
        }

        public static bool SchreibeLageplanElementeListe(KeyLageplanElementCollection coll, string lageplan)
        {
            // Writes the collection under the given lageplan key, the key
            // LageplanElementeEinesLageplans reads back.
            return DatenbankKeyLageplanElement.SchreibeElementeListe(coll, lageplan);
        }

        public static bool TuerEinemObjektZuordnen(KeyTuer tuer, KeyObjekt objekt)
        {
            var z = new BusinessZuordnungenTuer();
            // Fresh worker per call, single-door counterpart of ListeTuerenEinemObjektZuordnen.
            return z.TuerZuObjektZuordnen(tuer, objekt);
        }

        public static bool UserHasRight(string right)
        {
            // The right is checked by the database user helper; the answer comes straight from it.
            return DatenbankKeyUser.UserHasRight(right);
        }

        public static bool UserHasRight(bool another, string right)
        {
            // Overload that passes an extra flag to the same check before the right name.
            return DatenbankKeyUser.UserHasRight(another, right);
        }

        public static bool ZylinderAusgabeBelegErstellen(KeyAusgabeBelegInformationen informationen,
            string templateFileName)
        {
            // Unlike the key version, only the person and the template are passed and no output
            // file name is taken.
            return BusinessZylinderBewegung.ErstellenZylinderAusgabeBeleg(informationen.Person, templateFileName);
        }

        public static bool ZylinderAusgabeBelegErstellenDetail(KeyAusgabeBelegInformationen informationen,
            string templateFileName)
        {
            // Passes the whole information object, choosing the detailed overload.
            return BusinessZylinderBewegung.ErstellenZylinderAusgabeBeleg(informationen, templateFileName);
        }

        public static bool ZylinderAusgabeBelegErstellenFromCollection(IEnumerable<KeyZylinderEntleihe> informationen,
            string templateFileName, bool createPdf)
        {
            // Cylinder loans counterpart of the key receipt collection method.
            return BusinessZylinderBewegung.ErstellenZylinderAusgabeBelegFromCollection(informationen, templateFileName,
                createPdf);
        }

        public static bool ZylinderEinerSchliessanlageZuordnen(KeyZylinder zylinder, KeySchliessanlage schliessanlage)
        {
            var z = new BusinessZuordnungenZylinder();
            // Fresh worker per call, single-cylinder counterpart of
            // ListeZylinderEinerSchliessanlageZuordnen.
            return z.ZylinderZuSchliessanlageZuordnen(zylinder, schliessanlage);
        }

        public static bool ZylinderEinerTuerZuordnen(KeyZylinder zylinder, KeyTuer tuer)
        {
            var z = new BusinessZuordnungenZylinder();
            // Fresh worker per call, single-cylinder counterpart of
            // ListeZylinderEinerTuerZuordnen.
            return z.ZylinderZuTuerZuordnen(zylinder, tuer);
        }

        public static bool ZylinderRueckgabeBelegErstellenFromCollection(IEnumerable<KeyZylinderRueckgabe> informationen,
            string templateFileName, bool createPdf)
        {
            // Return counterpart of ZylinderAusgabeBelegErstellenFromCollection.
            return BusinessZylinderBewegung.ErstellenZylinderRueckgabeBelegFromCollection(informationen,
                templateFileName,
                createPdf);
        }


        /// <summary>
        ///     Alle Schlüssel umbuchen
        /// </summary>
        /// <param name="von"></param>
        /// <param name="an"></param>
        /// <returns></returns>
        public bool AlleSchluesselUmbuchen(KeyPerson von, KeyPerson an)
        {
            // Uses the shared key movement worker; von and an are passed in that order.
            return schluesselbewegung.AlleSchluesselUmbuchen(von, an);
        }

        /// <summary>
        ///     Alle Schlüssel vom Mitarbeiter zurückbuchen
        /// </summary>
        /// <param name="von"></param>
        /// <returns></returns>
        public bool AlleSchluesselVonMitarbeiter(KeyPerson von)
        {
            // Returns everything the person holds through the shared key worker.
            return schluesselbewegung.AlleSchluesselVonMitarbeiter(von);
        }

        /// <summary>
        ///     Alle Zylinder umbuchen
        /// </summary>
        /// <param name="von"></param>
        /// <param name="an"></param>
        /// <returns></returns>
        public bool AlleZylinderUmbuchen(KeyPerson von, KeyPerson an)
        {
            // Cylinder counterpart of AlleSchluesselUmbuchen on the shared cylinder worker.
            return zylinderbewegung.AlleZylinderUmbuchen(von, an);
        }

        /// <summary>
        ///     Alle Zylinder vom Mitarbeiter zurückbuchen
        /// </summary>
        /// <param name="von"></param>
        /// <returns></returns>
        public bool AlleZylinderVonMitarbeiter(KeyPerson von)
        {
            // Cylinder counterpart of AlleSchluesselVonMitarbeiter.
            return zylinderbewegung.AlleZylinderVonMitarbeiter(von);
        }

        /// <summary>
        /// Returns true whenever it runs to the end; problems in the wired helpers arrive through
        /// ErrorFired, and exceptions propagate to the caller.
        /// </summary>
        public bool DatenbankStarten(bool lokal)
        {
            //hole Anzahl  aus Konfiguration       
            var setup = new DatenSetup();
            // LoadEssentials must run before GetDetails, and before Anzahl and CanChangeIp are
            // read below, because all three come from the loaded setup.
            setup.LoadEssentials();
            BusinessSingleton.SetDetails(setup.GetDetails());
            //prüfe ob benötigte Verzeichnisse und Dateien vorhanden
            var daten = new Datenfunktionen();
            // Subscribed before CreateUserFiles so errors while creating user files and starting
            // the database reach ErrorFired.
            daten.ErrorFired += Daten_ErrorFired;
            daten.CreateUserFiles();
            //lese Datenbankeinstellungen
            daten.DatenbankStarten(setup.Anzahl, setup.CanChangeIp);
            //prüfen ob User in Datenbank vorhanden
            DatenbankKeyUser.GetCurrentUser();
            // GetCurrentUser fills CurrentUser on the helper, so it has to run before the user is
            // read here.
            var currentuser = DatenbankKeyUser.CurrentUser;
            // The mandant is set on the user before the user is handed to the singleton and the
            // user context, so both get it.
            currentuser.CurrentMandant = DatenbankKeyMandant.GetCurrentMandant(currentuser);
            BusinessSingleton.SetCurrentUser(currentuser);
            Datenfunktionen.SetMongoUserContext(currentuser);
            //prüfe Files-Verzeichnis sowie  alle notwendigen Dateien vorhanden sind
            DatenbankDateiManagement.CreateFilesAndIcons();
            // The key-cabinet layouts that the hook editor offers; written once, when the file is missing.
            new DatenbankKeyLiteDb().CreateSchluesselkastenDefinitions();
            // The barcode helper is wired to Daten_ErrorFired before its three steps, so failures
            // in them reach ErrorFired.
            DatenbankKeyBarcode dkb = new DatenbankKeyBarcode();
            dkb.ErrorFired += Daten_ErrorFired;
            // Keys are first read into the singleton, then the backup is written and then checked,
            // so the check always follows the backup of this same run.
            dkb.ReadBarcodeKeysIntoSingleton();
            dkb.BackupBarcodeCrypt();
            dkb.VerifyBackupBarcode();

            // Only reached after every step above has returned.
            return true;
        }

        public Task<bool> DeleteDateien(IEnumerable<KeyFileInfo> daten)
        {
            // Null input gives a null Task rather than a finished one, so callers must test for
            // null before awaiting.
            if (daten == null) return null;
            // StartNew runs the bulk delete on a thread-pool thread; the task result is
            // LongDeleteFiles' boolean.
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongDeleteFiles(daten);
            });
        }

        public bool DeleteFile(KeyFileInfo daten)
        {
            // Removes the stored file by its FileId and returns the store's result.
            return myDatenManagement.DeleteFromFS(daten.FileId);
        }

        /// <summary>
        ///     Download report and open
        /// </summary>
        /// <param name="fileid"></param>
        public void DownloadAndViewReport(string fileid)
        {
            // GetTempPath ends with a separator, so plain concatenation yields the temp folder
            // followed by a new GUID and the extension, one unique name per call.
            var tempFile = Path.GetTempPath() + Guid.NewGuid() + ".xxx";
            // DownloadReport returns the name to open; a null or empty name ends the method
            // without opening anything or reporting.
            var fileName = myDatenManagement.DownloadReport(fileid, tempFile);
            if (string.IsNullOrEmpty(fileName)) return;
            try
            {
                // Process.Start with a file name opens it with the associated program; a
                // Win32Exception, for example when none is associated, is caught and ignored.
                Process.Start(fileName);
            }
            catch (Win32Exception)
            {
            }
        }

        public string DownloadFileNewPath(KeyFileInfo daten)
        {
            // Each call creates a new random folder; null means the folder could not be created.
            var p = GetTempDirectory();
            if (p == null) return null;
            // A failed load returns null; on success the path is built from the folder and the
            // record's Filename rather than reported by the loader.
            if (!myDatenManagement.LoadFromGridFSNewPath(daten.FileId, p)) return null;
            var fullname = Path.Combine(p, daten.Filename);

            return fullname;
        }

        public string DownloadFileNewPath(KeyFileInfo daten, string newPath)
        {
            // Same as the overload above but into a caller-chosen folder; a null folder returns
            // null before any load.
            if (newPath == null) return null;
            if (!myDatenManagement.LoadFromGridFSNewPath(daten.FileId, newPath)) return null;
            var fullname = Path.Combine(newPath, daten.Filename);

            return fullname;
        }


        /// <summary>
        /// All export methods return BusinessExport's task unchanged; this class adds no error
        /// handling around them.
        /// </summary>
        public Task<bool> ExportAlleAnlagenCsv(string fileName)
        {
            return export.ExportAlleAnlagenCsv(fileName);
        }

        public Task<bool> ExportAlleLageplaeneCsv(string fileName)
        {
            return export.ExportAlleLageplaeneCsv(fileName);
        }

        public Task<bool> ExportAlleLiegenschaftenCsv(string fileName)
        {
            return export.ExportAlleLiegenschaftenCsv(fileName);
        }

        public Task<bool> ExportAlleObjekteCsv(string fileName)
        {
            return export.ExportAlleObjekteCsv(fileName);
        }


        public Task<bool> ExportAllePersonenCsv(string fileName)
        {
            return export.ExportAllePersonenCsv(fileName);
        }

        public Task<bool> ExportAlleSchliessanlagenCsv(string fileName)
        {
            return export.ExportAlleSchliessanlagenCsv(fileName);
        }


        public Task<bool> ExportAlleSchluesselCsv(string fileName)
        {
            return export.ExportAlleSchluesselCsv(fileName);
        }

        public Task<bool> ExportAlleSchluesselgruppenCsv(string fileName)
        {
            return export.ExportAlleSchluesselgruppenCsv(fileName);
        }

        public Task<bool> ExportAlleSchluesselkastenCsv(string fileName)
        {
            return export.ExportAlleSchluesselkastenCsv(fileName);
        }

        public Task<bool> ExportAlleTuerenCsv(string fileName)
        {
            return export.ExportAlleTuerenCsv(fileName);
        }

        public Task<bool> ExportAlleZylinderCsv(string fileName)
        {
            return export.ExportAlleZylinderCsv(fileName);
        }


        /// <summary>
        /// Null input gives a null Task; otherwise LongExportFiles copies every file into zielpfad
        /// on a background thread.
        /// </summary>
        public Task<bool> ExportDateien(IEnumerable<KeyFileInfo> daten, string zielpfad)
        {
            if (daten == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongExportFiles(daten, zielpfad);
            });
        }

        /// <summary>
        /// The import worker's Task is returned unchanged; its errors and progress come through
        /// FehlerFired and OnProgress.
        /// </summary>
        public Task<int> ImportAnlagenCsv(string fileName)
        {
            return import.ImportAnlagenCsv(fileName);
        }

        public Task<TaskEventResult> ImportDateien(ObservableCollection<KeyMetaFileName> files)
        {
            // Null input gives a null Task; otherwise the files are saved on a background thread
            // and the first failing result, if any, becomes the task result.
            if (files == null) return null;
            return Task<TaskEventResult>.Factory.StartNew(() =>
            {
                return LongImportFiles(files);
            });
        }

        public void ImportFromBigKey()
        {
        }

        public Task<int> ImportLageplaeneCsv(string fileName)
        {
            // Forwards to the import worker's ImportLaegeplaeneCsv.
            return import.ImportLaegeplaeneCsv(fileName);
        }

        public Task<int> ImportLiegenschaftenCsv(string fileName)
        {
            return import.ImportLiegenschaftenCsv(fileName);
        }

        /// <summary>
        /// Listing Vorherige Version
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public ObservableCollection<CheckedString> ImportListingVorherigeVersion(string fileName)
        {
            // Runs synchronously on the caller's thread, unlike the Task-returning import methods.
            return import.ImportListingVorherigeVersion(fileName);
        }

        public Task<int> ImportObjekteCsv(string fileName)
        {
            return import.ImportObjekteCsv(fileName);
        }


        /// <summary>
        /// Returns TaskDetails, while the other CSV imports return an int count.
        /// </summary>
        public Task<TaskDetails> ImportPersonenCsv(string fileName)
        {
            return import.ImportPersonenCsv(fileName);
        }

        public Task<bool> ImportPrepareVorherigeVersion(string fileName, IEnumerable<CheckedString> list)
        {
            // fileName and list are passed as given to LongPrepareImportPrevious on a background
            // thread.
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongPrepareImportPrevious(fileName, list);
            });
        }

        public Task<int> ImportSchliessanlagenCsv(string fileName)
        {
            return import.ImportSchliessanlagenCsv(fileName);
        }

        /// <summary>
        /// Schlüssel Datenimport
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Task<int> ImportSchluesselCsv(string fileName)
        {
            // Forwards to the import worker's Task, like the other CSV imports.
            return import.ImportSchluesselCsv(fileName);
        }

        /// <summary>
        /// Schlüsselgruppen Datenimport
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Task<int> ImportSchluesselgruppenCsv(string fileName)
        {
            return import.ImportSchluesselgruppenCsv(fileName);
        }

        /// <summary>
        /// Schlüsselkasten Datenimport
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Task<int> ImportSchluesselkastenCsv(string fileName)
        {
            return import.ImportSchluesselkastenCsv(fileName);
        }

        public Task<int> ImportTuerenCsv(string fileName)
        {
            return import.ImportTuerenCsv(fileName);
        }

        public Task<int> ImportZylinderCsv(string fileName)
        {
            return import.ImportZylinderCsv(fileName);
        }

        public KeyEntleiheInformationenCollection KonvertToKeyEntleiheInformationen(IEnumerable<KeySchluessel> schluessel)
        {
            // Overloads are told apart by element type: keys go to the key worker, cylinders to
            // the cylinder worker.
            return schluesselbewegung.KonvertToKeyEntleiheInformationen(schluessel);
        }

        public KeyEntleiheInformationenCollection KonvertToKeyEntleiheInformationen(IEnumerable<KeyZylinder> zylinder)
        {
            // Cylinder overload, built by the shared cylinder worker.
            return zylinderbewegung.KonvertToKeyEntleiheInformationen(zylinder);
        }

        public Task<bool> ListeAnlagenEinerLiegenschaftZuordnen(IEnumerable<KeyAnlageChecked> anlagen,
            KeyLiegenschaft liegenschaft)
        {
            // Either argument null gives a null Task and no background work; the Long method
            // repeats the same checks and returns false there.
            if (anlagen == null) return null;
            if (liegenschaft == null) return null;
            // The delete-and-rewrite of assignments runs on a thread-pool thread; the task result
            // is the Long method's boolean.
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeAnlagenEinerLiegenschaftZuordnen(anlagen, liegenschaft);
            });
        }

        public Task<bool> ListeObjekteEinerAnlageZuordnen(IEnumerable<KeyObjektChecked> objekte, KeyAnlage anlage)
        {
            // Same null handling and background pattern as the Liegenschaft assignment above, here
            // for objects under an Anlage.
            if (objekte == null) return null;
            if (anlage == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeObjekteEinerAnlageZuordnen(objekte, anlage);
            });
        }

        public Task<bool> ListePersonenEinemObjektZuordnen(IEnumerable<KeyPersonChecked> personen, KeyObjekt objekt)
        {
            // Null personen or objekt gives a null Task instead of a started one.
            if (personen == null) return null;
            if (objekt == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListePersonenEinemObjektZuordnen(personen, objekt);
            });
        }

        public Task<bool> ListeSchliessanlagenEinemObjektZuordnen(IEnumerable<KeySchliessanlageChecked> schliessanlagen,
            KeyObjekt objekt)
        {
            // Null handling and background pattern as above, for locking systems assigned to an
            // object.
            if (schliessanlagen == null) return null;
            if (objekt == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeSchliessanlagenEinemObjektZuordnen(schliessanlagen, objekt);
            });
        }

        public Task<bool> ListeSchluesselEinemObjektZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeyObjekt objekt)
        {
            // Null handling and background pattern as above, for keys assigned to an object.
            if (schluessel == null) return null;
            if (objekt == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeSchluesselEinemObjektZuordnen(schluessel, objekt);
            });
        }

        public Task<bool> ListeSchluesselEinemSchluesselkastenZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeySchluesselkasten schluesselkasten)
        {
            // Null handling and background pattern as above, for keys placed in a key cabinet.
            if (schluessel == null) return null;
            if (schluesselkasten == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeSchluesselEinemSchluesselkastenZuordnen(schluessel, schluesselkasten);
            });
        }

        public Task<bool> ListeSchluesselEinemZylinderZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeyZylinder zylinder)
        {
            // Null handling and background pattern as above, for keys assigned to a cylinder.
            if (schluessel == null) return null;
            if (zylinder == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeSchluesselEinemZylinderZuordnen(schluessel, zylinder);
            });
        }

        public Task<bool> ListeSchluesselEinerSchliessanlageZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeySchliessanlage schliessanlage)
        {
            // Null handling and background pattern as above, for keys assigned to a locking
            // system.
            if (schluessel == null) return null;
            if (schliessanlage == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeSchluesselEinerSchliessanlageZuordnen(schluessel, schliessanlage);
            });
        }

        public Task<bool> ListeSchluesselkastenEinemObjektZuordnen(IEnumerable<KeySchluesselkastenChecked> schluesselkasten,
            KeyObjekt objekt)
        {
            // Null handling and background pattern as above, for key cabinets assigned to an
            // object.
            if (schluesselkasten == null) return null;
            if (objekt == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeSchluesselkastenEinemObjektZuordnen(schluesselkasten, objekt);
            });
        }

        public Task<bool> ListeTuerenEinemObjektZuordnen(IEnumerable<KeyTuerChecked> tueren, KeyObjekt objekt)
        {
            // Null handling and background pattern as above, for doors assigned to an object.
            if (tueren == null) return null;
            if (objekt == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeTuerenEinemObjektZuordnen(tueren, objekt);
            });
        }

        public Task<bool> ListeZylinderEinerSchliessanlageZuordnen(IEnumerable<KeyZylinderChecked> zylinder,
            KeySchliessanlage schliessanlage)
        {
            // Null handling and background pattern as above, for cylinders assigned to a locking
            // system.
            if (zylinder == null) return null;
            if (schliessanlage == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeZylinderEinerSchliessanlageZuordnen(zylinder, schliessanlage);
            });
        }

        public Task<bool> ListeZylinderEinerTuerZuordnen(IEnumerable<KeyZylinderChecked> zylinder, KeyTuer tuer)
        {
            // Null handling and background pattern as above, for cylinders assigned to a door.
            if (zylinder == null) return null;
            if (tuer == null) return null;
            return Task<bool>.Factory.StartNew(() =>
            {
                return LongListeZylinderEinerTuerZuordnen(zylinder, tuer);
            });
        }


        public bool SchluesselAbgang(KeyBewegungInformationen informationen)
        {
            // Key disposal through the shared worker; its boolean is returned as is.
            return schluesselbewegung.SchluesselAbgang(informationen);
        }

        public bool SchluesselAnMitarbeiter(KeyEntleiheInformationen informationen, KeyPerson person)
        {
            // Issues the keys described in informationen to the given person.
            return schluesselbewegung.SchluesselAnMitarbeiter(informationen, person);
        }

        public bool SchluesselVonMitarbeiter(KeySchluesselEntleihe entleihe, KeyBewegungInformationen neu)
        {
            // Books back a single loan, with the movement details in neu.
            return schluesselbewegung.SchluesselVonMitarbeiter(entleihe, neu);
        }

        public bool SchluesselZugang(KeyBewegungInformationen informationen)
        {
            // Key intake through the shared worker.
            return schluesselbewegung.SchluesselZugang(informationen);
        }

        public bool StartMigration(string fileName)
        {
            // A new snapshot object per call; MigrateFehler is attached before CreateZipFile so
            // errors during the zip run reach FehlerFired.
            var migration = new DoSnapshot();
            migration.ErrorFired += MigrateFehler;
            return migration.CreateZipFile(fileName);
        }

        public bool ZylinderAbgang(KeyBewegungInformationen informationen)
        {
            // Cylinder disposal through the shared cylinder worker.
            return zylinderbewegung.ZylinderAbgang(informationen);
        }

        public bool ZylinderAnMitarbeiter(KeyEntleiheInformationen informationen, KeyPerson person)
        {
            // Issues the cylinders described in informationen to the given person.
            return zylinderbewegung.ZylinderAnMitarbeiter(informationen, person);
        }

        public bool ZylinderVonMitarbeiter(KeyZylinderEntleihe entleihe, KeyBewegungInformationen bewegung)
        {
            // Books back a single cylinder loan with the given movement details.
            return zylinderbewegung.ZylinderVonMitarbeiter(entleihe, bewegung);
        }

        public bool ZylinderZugang(KeyBewegungInformationen informationen)
        {
            // Cylinder intake through the shared cylinder worker.
            return zylinderbewegung.ZylinderZugang(informationen);
        }

        protected virtual void Error(FehlerEventArgs fehler)
        {
            // With no subscribers the null-conditional call does nothing, so import or migration
            // errors are then dropped silently.
            FehlerFired?.Invoke(this, fehler);
        }

        /// <summary>
        ///     Fire
        /// </summary>
        /// <param name="progress"></param>
        protected virtual void Progress(ProgressEventArgs progress)
        {
            // Same null-conditional raising as Error, for progress reports.
            OnProgress?.Invoke(this, progress);
        }

        /// <summary>
        ///     Temporäres Verzeichnis
        /// </summary>
        /// <returns></returns>
        private string GetTempDirectory()
        {
            // GetRandomFileName gives an 8.3-style random name and creates nothing on disk; the
            // folder is made below.
            var rn = Path.GetRandomFileName();
            var path = Path.Combine(Path.GetTempPath(), rn);
            try
            {
                // CreateDirectory also creates any missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                // Any failure to create the folder turns into null, which both callers treat as no
                // download.
                return null;
            }

            return path;
        }

        private bool LongDeleteFiles(IEnumerable<KeyFileInfo> daten)
        {
            // Deletes in list order by each item's Id; an empty list returns true.
            foreach (var item in daten)
            {
                var result = myDatenManagement.DeleteFromFS(item.Id);
                // Stops at the first failed delete; files removed before it stay deleted.
                if (result==false) return false;
            }

            return true;
        }

        private bool LongExportFiles(IEnumerable<KeyFileInfo> daten, string zielpfad)
        {
            foreach (var item in daten)
            {
                // Each file is loaded into zielpfad; the first failure ends the loop and later
                // files are not written.
                var result = myDatenManagement.LoadFromGridFS(item.Id, zielpfad);
                if (result == false) return false;
            }

            return true;
        }

        private TaskEventResult LongImportFiles(ObservableCollection<KeyMetaFileName> files)
        {
            foreach (var item in files)
            {
                // Saves each file with its metadata; the result object carries success and any
                // details.
                var result = myDatenManagement.SaveToGridFS(item.FileName, item.Meta);
                // The first failing result is returned as is, so the caller gets that failure's
                // details and later files are not saved.
                if (!result.Result) return result;
            }

            // Reached only when every save succeeded, including for an empty collection.
            return new TaskEventResult(true);
        }

        /// <summary>
        ///     Für alle markierten Anlagen in der Liste als erste Zuordnung zur Liegenschaft Anlage 20171307
        /// </summary>
        private bool LongListeAnlagenEinerLiegenschaftZuordnen(IEnumerable<KeyAnlageChecked> anlagen,
            KeyLiegenschaft liegenschaft)
        {
            if (anlagen == null) return false;
            if (liegenschaft == null) return false;

            // Builds assignment records from the checked list with the Liegenschaft's Id as target
            // and type AnlageLiegenschaft.
            var zuordnungen = BusinessAnlage.ConvertToZuordnung(anlagen, liegenschaft.Id,
                KeyMatrix.AnlageLiegenschaft);
            // A null conversion stops here, before anything is deleted, so existing assignments
            // stay.
            if (zuordnungen == null) return false;
            // Removes every existing AnlageLiegenschaft assignment of this Liegenschaft, so the
            // written list replaces the stored set rather than adding to it.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(liegenschaft.Id, KeyMatrix.AnlageLiegenschaft) == false)
                return false;
            // Runs after the delete; if writing fails, the old assignments are already removed and
            // false is returned.
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            // The stored set for this Liegenschaft and type is now exactly what ConvertToZuordnung
            // produced.
            return true;
        }

        /// <summary>
        ///     Für alle markierten Objekte in der Liste als erste Zuordnung zur Anlage  20171313
        /// </summary>
        private bool LongListeObjekteEinerAnlageZuordnen(IEnumerable<KeyObjektChecked> objekte, KeyAnlage anlage)
        {
            if (objekte == null) return false;
            if (anlage == null) return false;
            // Same replace pattern as the Liegenschaft method: records keyed by the Anlage's Id
            // with type ObjektAnlage.
            var zuordnungen = BusinessObjekt.ConvertToZuordnung(objekte, anlage.Id, KeyMatrix.ObjektAnlage);
            if (zuordnungen == null) return false;
            // Removes this Anlage's ObjektAnlage assignments before the write; a failed delete
            // returns false and nothing is written.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(anlage.Id, KeyMatrix.ObjektAnlage) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Personen in der Liste als erste Zuordnung zum Objekt Zuordnung 20171313
        /// </summary>
        private bool LongListePersonenEinemObjektZuordnen(IEnumerable<KeyPersonChecked> personen, KeyObjekt objekt)
        {
            if (personen == null) return false;
            if (objekt == null) return false;
            // Records use the object's Id as target and type ObjektPerson.
            var zuordnungen = BusinessPerson.ConvertToZuordnung(personen, objekt.Id, KeyMatrix.ObjektPerson);
            if (zuordnungen == null) return false;
            // Clears this object's ObjektPerson assignments first; a failed write afterwards
            // leaves the object with none.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(objekt.Id, KeyMatrix.ObjektPerson) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Schliessanlagen in der Liste als erste Zuordnung zum Objekt Zuordnung 20171313
        /// </summary>
        private bool LongListeSchliessanlagenEinemObjektZuordnen(IEnumerable<KeySchliessanlageChecked> anlagen,
            KeyObjekt objekt)
        {
            if (anlagen == null) return false;
            if (objekt == null) return false;
            // Records use the object's Id and type SchliessanlageObjekt.
            var zuordnungen = BusinessSchliessanlage.ConvertToZuordnung(anlagen, objekt.Id,
                KeyMatrix.SchliessanlageObjekt);
            if (zuordnungen == null) return false;
            // Deletion is limited to SchliessanlageObjekt for this object, so its other assignment
            // types stay untouched.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(objekt.Id,KeyMatrix.SchliessanlageObjekt) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }


        /// <summary>
        ///     Für alle markierten Schlüssel in der Liste als erste Zuordnung zum Objekt Zuordnung 20171313
        /// </summary>
        private bool LongListeSchluesselEinemObjektZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeyObjekt objekt)
        {
            if (schluessel == null) return false;
            if (objekt == null) return false;
            // Records use the object's Id and type SchluesselObjekt.
            var zuordnungen = BusinessSchluessel.ConvertToZuordnung(schluessel, objekt.Id,
                KeyMatrix.SchluesselObjekt);
            if (zuordnungen == null) return false;
            // Only SchluesselObjekt assignments of this object are removed before writing.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(objekt.Id, KeyMatrix.SchluesselObjekt) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Schlüssel in der Liste als erste Zuordnung zum Schluesselkasten Zuordnung 20171313
        /// </summary>
        private bool LongListeSchluesselEinemSchluesselkastenZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeySchluesselkasten schluesselkasten)
        {
            if (schluessel == null) return false;
            if (schluesselkasten == null) return false;
            // Records use the key cabinet's Id and type SchluesselSchluesselkasten.
            var zuordnungen = BusinessSchluessel.ConvertToZuordnung(schluessel, schluesselkasten.Id,
                KeyMatrix.SchluesselSchluesselkasten);
            if (zuordnungen == null) return false;
            // Only this cabinet's SchluesselSchluesselkasten assignments are removed before
            // writing.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(schluesselkasten.Id,
                    KeyMatrix.SchluesselSchluesselkasten) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Schlüssel in der Liste als erste Zuordnung zum Zylinder Zuordnung 20171313
        /// </summary>
        private bool LongListeSchluesselEinemZylinderZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeyZylinder zylinder)
        {
            if (schluessel == null) return false;
            if (zylinder == null) return false;
            // Key-to-cylinder assignments are stored under type Schliessplan, with the cylinder's
            // Id as target.
            var zuordnungen = BusinessSchluessel.ConvertToZuordnung(schluessel, zylinder.Id,
                KeyMatrix.Schliessplan);
            if (zuordnungen == null) return false;
            // Clears this cylinder's Schliessplan entries before the new ones are written.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(zylinder.Id, KeyMatrix.Schliessplan) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Schlüssel in der Liste als erste Zuordnung zur Schliessanlage Zuordnung 20171313
        /// </summary>
        private bool LongListeSchluesselEinerSchliessanlageZuordnen(IEnumerable<KeySchluesselChecked> schluessel,
            KeySchliessanlage schliessanlage)
        {
            if (schluessel == null) return false;
            if (schliessanlage == null) return false;
            // Records use the locking system's Id and type SchluesselSchliessanlage.
            var zuordnungen = BusinessSchluessel.ConvertToZuordnung(schluessel, schliessanlage.Id,
                KeyMatrix.SchluesselSchliessanlage);
            if (zuordnungen == null) return false;
            // Only this locking system's SchluesselSchliessanlage entries are removed; a failed
            // delete returns false before writing.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(schliessanlage.Id, KeyMatrix.SchluesselSchliessanlage) ==
                false) return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Schluesselkaesten in der Liste als erste Zuordnung zum Objekt Zuordnung 20171313
        /// </summary>
        private bool LongListeSchluesselkastenEinemObjektZuordnen(IEnumerable<KeySchluesselkastenChecked> kasten,
            KeyObjekt objekt)
        {
            if (kasten == null) return false;
            if (objekt == null) return false;
            // Records use the object's Id and type SchluesselkastenObjekt.
            var zuordnungen = BusinessSchluesselkasten.ConvertToZuordnung(kasten, objekt.Id, KeyMatrix.SchluesselkastenObjekt);
            if (zuordnungen == null) return false;
            // Only SchluesselkastenObjekt entries of this object are removed before writing.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(objekt.Id,
                    KeyMatrix.SchluesselkastenObjekt) == false) return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Türen in der Liste als erste Zuordnung zum Objekt Zuordnung 20171313
        /// </summary>
        private bool LongListeTuerenEinemObjektZuordnen(IEnumerable<KeyTuerChecked> tueren, KeyObjekt objekt)
        {
            if (tueren == null) return false;
            if (objekt == null) return false;
            // Records use the object's Id and type TuerObjekt.
            var zuordnungen = BusinessTuer.ConvertToZuordnung(tueren, objekt.Id, KeyMatrix.TuerObjekt);
            if (zuordnungen == null) return false;
            // Only TuerObjekt entries of this object are removed before writing.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(objekt.Id, KeyMatrix.TuerObjekt) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Zylinder in der Liste als erste Zuordnung zur Schliessanlage  20171313
        /// </summary>
        private bool LongListeZylinderEinerSchliessanlageZuordnen(IEnumerable<KeyZylinderChecked> zylinder,
            KeySchliessanlage schliessanlage)
        {
            if (zylinder == null) return false;
            if (schliessanlage == null) return false;
            // Records use the locking system's Id and type ZylinderSchliessanlage.
            var zuordnungen = BusinessZylinder.ConvertToZuordnung(zylinder, schliessanlage.Id,
                KeyMatrix.ZylinderSchliessanlage);
            if (zuordnungen == null) return false;
            // Only this locking system's ZylinderSchliessanlage entries are removed before
            // writing.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(schliessanlage.Id,
                    KeyMatrix.ZylinderSchliessanlage) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        ///     Für alle markierten Zylinder in der Liste als erste Zuordnung zur Tuer  20171313
        /// </summary>
        private bool LongListeZylinderEinerTuerZuordnen(IEnumerable<KeyZylinderChecked> zylinder, KeyTuer tuer)
        {
            if (zylinder == null) return false;
            if (tuer == null) return false;
            // Records use the door's Id and type ZylinderTuer.
            var zuordnungen = BusinessZylinder.ConvertToZuordnung(zylinder, tuer.Id, KeyMatrix.ZylinderTuer);
            if (zuordnungen == null) return false;
            // Only this door's ZylinderTuer entries are removed; on a failed write the door is
            // left without cylinder assignments.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(tuer.Id, KeyMatrix.ZylinderTuer) == false)
                return false;
            if (DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen) == false)
                return false;
            return true;
        }

        /// <summary>
        /// Prepare Importprocess
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private bool LongPrepareImportPrevious(string fileName, IEnumerable<CheckedString> list)
        {
            // Runs on the background thread started by ImportPrepareVorherigeVersion; the
            // importer's boolean is returned unchanged.
            return import.ImportPrepareVorherigeVersion(fileName, list);
        }


        /// <summary>
        ///     Fehler behandeln
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MigrateFehler(object sender, KeyErrorEventArg e)
        {
            // Turns the snapshot error into a FehlerEventArgs with source "Migration"; text
            // "Abbruch" with code 7 gives the message "Abbruch:7".
            Error(new FehlerEventArgs("Migration", e.FehlerText + ":" + e.FehlerCode));
        }
    }
}
