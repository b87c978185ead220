/*
 * Manages uploads, downloads, deletions and listings of files in GridFS buckets through
 * MongoBuckets, and builds an icon list keyed by file extension. Most operations first check their
 * arguments; on empty input they raise ErrorFired and return null or false. They then clear the
 * static LastError, create a fresh MongoBuckets and subscribe Daten_ErrorFired, which stores the
 * error in LastError and re-raises it from this instance. The path-based SaveToGridFS runs
 * CheckUploadSecurity, CheckUploadSize and CheckDoubleFile in that order and stops at the first
 * failure. Because LastError is static, all instances share it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;

using MongoDB.Bson;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public class DatenbankDateiManagement
    {
        #region Delegates, Events and Fields

        // Define an error notification event

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Static, so it is shared across every instance. Daten_ErrorFired replaces it, and
        /// RemoveLastError zeroes the object it currently refers to.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
        #endregion

        /// <summary>
        /// Raised by the argument checks and re-raised by Daten_ErrorFired for errors coming from
        /// MongoBuckets. Several of the checks pass null as the sender.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        public DatenbankDateiManagement()
        {
        }

        /// <summary>
        /// Builds the icon list published through BaseSingle.SetFileIcons. A WinLogo entry for
        /// "*.*" is published first, so a default exists even if the test folder is invalid or
        /// missing. The list is published again after one icon has been added for each new
        /// extension found in that folder.
        /// </summary>
        public static void CreateFilesAndIcons()
        {
            var iconlist = new KeyImageListCollection();
            var tempimage = new KeyIconImage { Picture = SystemIcons.WinLogo, Extension = "*.*" };
            iconlist.Add(tempimage);
            BaseSingle.SetFileIcons(iconlist);

            DirectoryInfo di;
            try
            {
                // An invalid path makes the constructor throw; the method then returns with only
                // the default icon published.
                di = new DirectoryInfo(PathAndFiles.TestFolderPath);
            }
            catch (Exception)
            {
                return;
            }

            if (!Directory.Exists(PathAndFiles.TestFolderPath))
            {
                return;
            }

            FileInfo[] fileNames = di.GetFiles();
            foreach (var item in fileNames)
            {
                var vorhanden = false;
                // Extensions are compared lower-cased, so ".PDF" and ".pdf" share one entry. The
                // "*.*" default never equals a real extension such as ".txt".
                foreach (var icon in iconlist)
                {
                    if (icon.Extension.ToLower() == item.Extension.ToLower())
                    {
                        vorhanden = true;
                    }
                }

                if (!vorhanden)
                {
                    // The first file with a given extension supplies the icon Windows associates
                    // with it; later files with that extension are skipped.
                    var ki = new KeyIconImage
                    {
                        Picture = Icon.ExtractAssociatedIcon(item.FullName),
                        Extension = item.Extension.ToLower()
                    };
                    iconlist.Add(ki);
                }
            }

            BaseSingle.SetFileIcons(iconlist);
        }

        /// <summary>
        /// Regelbasierte Abfragen, ob das Bild überhaupt verwendet werden kann.
        /// Durch sie werden vor allem gefährliche Uploads verhindert
        /// </summary>
        /// <param name="filename"></param>
        /// <returns> </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public TaskEventResult CheckUploadSecurity(string filename)
        {
            var dateinamenerweiterung = Path.GetExtension(filename).ToLower();
            const string signaturen = ".sys,.exe,.dll,.zip,.7z,.arj,.bzip2,.cab,.cpio,.deb,.dmg,.gzip,.iso,.lha,.lzma,.rar,.rpm,.vhd,.tar,.pdb,.ar,.jar,.tar,.uue,.ace,.bz,.bzip,.arc,.bat,.cmd,.msc";
            // A substring test on the single comma-separated string. For example, "Setup.EXE"
            // lowers to ".exe", which occurs in the string, so the result is false with
            // FileUploadBlocked and the file name in the text.
            if (signaturen.Contains(dateinamenerweiterung))
            {
                return new TaskEventResult(false, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadBlocked, filename + ": Blockiert wegen BadExtension"));
            }
            return new TaskEventResult(true);
        }

        public TaskEventResult CheckUploadSize(string filename)
        {
            FileInfo fi;
            try
            {
                // The FileInfo constructor throws on a malformed path. That is reported as
                // FileUploadFileNull with the exception message.
                fi = new FileInfo(filename);
            }
            catch (Exception exc)
            {
                return new TaskEventResult(false, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileNull, exc.Message));
            }
            // Only files longer than 16,777,300 bytes are refused; a file of exactly that length
            // passes.
            if (fi.Length > 16777300) // 16,77MB
            {
                return new TaskEventResult(false, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileSize, filename + ": Blockiert wegen Größe"));
            }
            return new TaskEventResult(true);
        }

        public TaskEventResult CheckDoubleFile(string filename)
        {
            var liste = FindFileByNameLageplan(filename);
            // A null result from FindFileByNameLageplan counts as no duplicate. Any hit for the
            // same name in the Lageplan bucket blocks the upload.
            if (null == liste)
            {
                return new TaskEventResult(true);
            }

            if (liste.Count > 0)
            {
                return new TaskEventResult(false, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadExists, "Datei schon vorhanden"));
            }
            return new TaskEventResult(true);
        }

        /// <summary>
        /// ermöglicht die Suche nach Lageplanbild per filename.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns> </returns>
        public KeyFileInfoCollection FindFileByNameLageplan(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                // This check passes the instance as sender. The null it returns is treated by
                // CheckDoubleFile as no duplicate.
                ErrorFired?.Invoke(this, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileNull, "Datei unbekannt"));
                return null;
            }

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.FindFilebyNameLageplan(filename);
        }

        /// <summary>
        /// löscht eine Datei aus dem aktuellen GridFS heraus
        /// </summary>
        /// <param name="fileName">Zeiger auf die gespeicherte Datei</param>
        public bool DeleteFromFS(string fileName)
        {
            // Returns true whenever the name is non-empty. Failures inside DeleteFromLageplan show
            // up only through ErrorFired and LastError.
            if (string.IsNullOrEmpty(fileName))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileNull, "Dateiname ist null"));
                return false;
            }

            RemoveLastError();

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;
            daten.DeleteFromLageplan(fileName);
            return true;
        }

        /// <summary>
        /// löscht eine Datei aus dem aktuellen GridFS-Speicherbereich. Es wird mit der fileId gelöscht.
        /// </summary>
        /// <param name="fileId"></param>
        public bool DeleteFromGridFS(string fileId)
        {
            if (string.IsNullOrEmpty(fileId))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileIdNull, "FileId ist null"));
                return false;
            }

            RemoveLastError();

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;

            // The id is handed to the same DeleteFromLageplan call that DeleteFromFS uses with a
            // file name.
            daten.DeleteFromLageplan(fileId);
            return true;
        }

        /// <summary>
        /// lädt eine Datei aus der Documents-Collection in das Verzeichnis "downloadpath" herunter
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="downloadpath"> </param>
        /// <returns>die Datei im" lokalen Speicher"</returns>
        public string DownloadReport(string fileId, string downloadpath)
        {
            if (string.IsNullOrEmpty(fileId))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadFileIdNull, "FileId ist null"));
                return null;
            }

            if (string.IsNullOrEmpty(downloadpath))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadPathNull, "Downloadpath ist null"));
                return null;
            }

            RemoveLastError();

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;

            // Both arguments must be non-empty; the result is whatever DownloadFromDocuments
            // returns for the documents bucket.
            return daten.DownloadFromDocuments(fileId, downloadpath);
        }

        public KeyFileInfoCollection ListAllerDateien()
        {
            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;
            // Lists the Lageplan bucket; ListAllerDokumente below lists the document bucket in the
            // same way.
            return daten.ListLageplanBucket();
        }

        public KeyFileInfoCollection ListAllerDokumente()
        {
            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.ListDokumentBucket();
        }

        /// <summary>
        /// lädt eine Datei per Reference id aus dem Bilder-Verzeichnis in das Verzeichnis "downloadpath" herunter
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="downloadpath"> </param>
        public bool LoadFromGridFS(string fileId, string downloadpath)
        {
            if (string.IsNullOrEmpty(fileId))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadFileIdNull, "Dateiname ist null"));
                return false;
            }

            if (string.IsNullOrEmpty(downloadpath))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadPathNull, "Downloadpath ist null"));
                return false;
            }

            // Clearing LastError here makes the return value below reflect only errors reported
            // through ErrorFired while DownloadFromLageplan runs.
            RemoveLastError();

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;

            daten.DownloadFromLageplan(fileId, downloadpath);
            // Code 0 means no error was reported during the download, so the method returns true.
            return LastError.FehlerCode == 0;
        }

        public bool LoadFromGridFSNewPath(string fileId, string downloadpath)
        {
            if (string.IsNullOrEmpty(fileId))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadFileIdNull, "FiledId ist null"));
                return false;
            }

            if (string.IsNullOrEmpty(downloadpath))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadPathNull, "Downloadpath ist null"));
                return false;
            }

            RemoveLastError();

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;

            daten.DownloadFromLageplanNewPath(fileId, downloadpath);
            // Unlike LoadFromGridFS, this result does not consult LastError; true only means both
            // arguments were non-empty.
            return true;
        }

        /// <summary>
        /// lädt die angegebene Datei in die GridFS - Collection "images" hoch
        /// </summary>
        /// <param name="fileName"> Zeiger auf die Datei </param>
        /// <param name="meta"> Anmerkungen zur Datei oder Weitere Objektid's </param>
        /// <returns> </returns>
        public TaskEventResult SaveToGridFS(string fileName, BsonDocument meta)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return new TaskEventResult(false, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileNull, "Uploadfilename ist null"));
            }

            // The extension check needs no file access, the size check reads file metadata, and
            // the duplicate check queries the database. The first failing check's error is
            // returned and nothing is uploaded.
            var ergebnis = CheckUploadSecurity(fileName);
            if (!ergebnis.Result)
            {
                return new TaskEventResult(false, ergebnis.Ergebnis);
            }

            ergebnis = CheckUploadSize(fileName);
            if (!ergebnis.Result)
            {
                return new TaskEventResult(false, ergebnis.Ergebnis);
            }

            ergebnis = CheckDoubleFile(fileName);
            if (!ergebnis.Result)
            {
                return new TaskEventResult(false, ergebnis.Ergebnis);
            }
            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;
            var result = daten.LageplanUpload(fileName, meta);
            // The upload's boolean becomes the TaskEventResult without an error argument; error
            // details arrive through ErrorFired.
            return new TaskEventResult(result);
        }

        /// <summary>
        ///     lädt die angegebene Datei in die GridFS - Collection "images" hoch
        /// </summary>
        /// <param name="fileName">
        ///     nur zur Filenamevergabe in der Datenbank
        /// </param>
        /// <param name="meta">
        ///     Anmerkungen zur Datei oder Weitere Objektid's
        /// </param>
        /// <param name="ms">
        /// </param>
        /// <returns> </returns>
        public TaskEventResult SaveToGridFS(string fileName, MemoryStream ms, BsonDocument meta)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return new TaskEventResult(false, new KeyErrorEventArg(DatenbankErrorClasses.FileUploadFileNull, "Uploadfilename ist null"));
            }
            // Only the duplicate-name check runs here. The extension and size checks of the path
            // overload are not applied to the stream.
            var ergebnis = CheckDoubleFile(fileName);
            if (!ergebnis.Result)
            {
                return new TaskEventResult(false, ergebnis.Ergebnis);
            }

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;
            return new TaskEventResult(daten.LageplanUpload(fileName, ms, meta));
        }

        public MemoryStream StreamFromGridFS(string fileId)
        {
            if (string.IsNullOrEmpty(fileId))
            {
                ErrorFired?.Invoke(null, new KeyErrorEventArg(DatenbankErrorClasses.FileDownloadFileIdNull, "Fileid ist null"));
                return null;
            }

            var daten = new MongoBuckets();
            daten.ErrorFired += Daten_ErrorFired;

            // Returns the stream produced by LageplanFromStream; an empty id raises ErrorFired and
            // yields null instead.
            return daten.LageplanFromStream(fileId);
        }

        /// <summary>
        /// Changes the current LastError object in place rather than replacing it.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Stores the error before re-raising it, so subscribers that read LastError inside
            // their handler already see it.
            LastError = e;
            ErrorFired?.Invoke(this, e);
        }
    }
}
