using System;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public class Datenfunktionen
    {
        /// <summary>
        /// Event welches Fehler an den aufrufenden Container übertragen kann. Entsprechende Fehlercodes im ErrorText Element.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="error"></param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Event welches Fehler an den aufrufenden Container übertragen kann. Entsprechende Fehlercodes im ErrorText Element.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        private Rennorex.Schluesselverwaltung.Mongo.Zugang myZugang;

        /// <summary>
        /// Fehler werden über das ErrorFired Event an die Applikation weitergereicht
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// Erzeugt die DatenLayer und sorgt dafür, dass das Verzeichnis existiert
        /// </summary>
        public Datenfunktionen()
        {
            var appFolder = PathAndFiles.AppFolder;
            // The application path is set to the assembly's base directory, so the config folder
            // and the Source* files resolve relative to the installation folder; the user files lie in AppFolder.
            PathAndFiles.SetAppath(AppDomain.CurrentDomain.BaseDirectory);
        }

        public bool DatenbankStarten(long anzahl, bool canChangeIp)
        {
            var presetFile = PathAndFiles.DbPresetFile;
            // The preset file and client certificate come from the application paths; the method
            // returns true regardless of whether Verbinden succeeds.
            myZugang = new Zugang(anzahl, presetFile, PathAndFiles.ClientCertPath, canChangeIp);
            myZugang.Verbinden();
            return true;
        }

        /// <summary>
        /// Methode um eine Datenbank mit gegebenen Pfaden zu starten
        /// </summary>
        /// <param name="presetpath"></param>
        /// <param name="certpath"></param>
        /// <returns></returns>
        public bool DatenbankStarten(string presetpath, string certpath)
        {
            var presetFile = presetpath;
            // long.MaxValue is passed as anzahl, and IP changes are always allowed in this
            // overload.
            myZugang = new Zugang(long.MaxValue, presetFile, certpath, true);
            myZugang.Verbinden();
            return true;
        }

        /// <summary>
        /// Methode um eine Datenbank mit gegebenen Pfaden zu starten
        /// </summary>
        /// <param name="presetpath"></param>
        /// <param name="certpath"></param>
        /// <returns></returns>
        public bool DatenbankStarten(string presetpath, string certpath, long anzahl)
        {
            var presetFile = presetpath;
            // Same as the two-path overload, but with a caller-supplied anzahl.
            myZugang = new Zugang(anzahl, presetFile, certpath, true);
            myZugang.Verbinden();
            return true;
        }

        /// <summary>
        /// Legt den angemeldeten Nutzer doch einmalig im BaseSingle fest
        /// Wir nutzen hier ganz bewusst keine aktive Verbindung zum Server um irgendwelche Rechte zu überprüfen
        /// Somit könnten allerdings Dateinen manipuliert und auch der UserName gefälscht werden
        /// Wenn man ein entsprechendes Sicherheitsbedürfnis hat, sollten hier weitere Sicherheitsmechanismen implementiert werden
        /// https://msdn.microsoft.com/en-us/library/bb265284.aspx
        /// </summary>
        /// <param name="user"></param>
        public static void SetMongoUserContext(KeyUserContext user)
        {
            // The user is set only locally, without a server check of rights; the user name can
            // therefore be set freely by the caller.
            BaseSingle.SetCurrentUser(user);
        }

        /// <summary>
        /// Methode um Dateien und deren Icons aus der Datenbank abzufragen
        /// </summary>
        public static KeyImageListCollection GetFilesAndIcons()
        {
            return BaseSingle.GetFileIcons();
        }

        /// <summary>
        /// Methode um den Namen des aktuell auf der Datenbank angemeldeten Nutzer abzufragen
        /// </summary>
        public static string GetCurrentUserName()
        {
            // weil die Datenbankklasse eigentlich keine Übersetzen darf, reicht es wenn hier der SYSTEM Fall gelöst wird
            if (BaseSingle.GetCurrentUser != null)
            {
                return BaseSingle.GetCurrentUser.CurrentUser.UserName;
            }
            else
            {
                return "SYSTEM";
            }
        }

        /// <summary>
        /// Methode um die Matrix abzufragen
        /// </summary>
        public static KundenMatrix GetMatrix()
        {
            return BaseSingle.GetMatrix();
        }

        /// <summary>
        /// Kopiert die benötigten Dateien in den Userbereich
        /// </summary>
        public void CreateUserFiles()
        {
            // Each file is copied in its own try block, so one failed copy does not stop the
            // remaining ones; every failure is reported with code 1480.
            try
            {
                // 1. Pdfzertifikat
                if (!File.Exists(PathAndFiles.PdfSignCertFileName))
                    File.Copy(PathAndFiles.SourcePdfSignCertFileName, PathAndFiles.PdfSignCertFileName);
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(DatenbankErrorClasses.ErrorFileCopy, ex.Message));
            }

            try
            {
                // 2. Pdfconfig Docx
                if (!File.Exists(PathAndFiles.PdfSignDocxConfigFileName))
                    File.Copy(PathAndFiles.SourcePdfSignDocxConfigFileName, PathAndFiles.PdfSignDocxConfigFileName);
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(DatenbankErrorClasses.ErrorFileCopy, ex.Message));
            }

            try
            {
                // 3. Pdfconfig Xlsx
                if (!File.Exists(PathAndFiles.PdfSignXlsxConfigFileName))
                    File.Copy(PathAndFiles.SourcePdfSignXlsxConfigFileName, PathAndFiles.PdfSignXlsxConfigFileName);
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(DatenbankErrorClasses.ErrorFileCopy, ex.Message));
            }

            try
            {
                // 4. PdfImage
                if (!File.Exists(PathAndFiles.PdfSignImage))
                    File.Copy(PathAndFiles.SourcePdfSignImage, PathAndFiles.PdfSignImage);
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(DatenbankErrorClasses.ErrorFileCopy, ex.Message));
            }

            try
            {
                // 5. Datenbankconfig
                if (!File.Exists(PathAndFiles.DbPresetFile))
                    File.Copy(PathAndFiles.SourceDbPresetFile, PathAndFiles.DbPresetFile);
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(DatenbankErrorClasses.ErrorFileCopy, ex.Message));
            }
        }
    }
}
