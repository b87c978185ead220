using System;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Folders and files of the program. Files that ship with the program lie in the "config"
    /// folder below the application path given to SetAppath (the Source* files among them). The
    /// files each user works with lie in the user's application data folder AppFolder, into which
    /// Datenfunktionen.CreateUserFiles copies the Source* files.
    /// </summary>
    public static class PathAndFiles
    {
        /// <summary>
        /// Installation folder of the program. Starts as the application base directory and is
        /// replaced by SetAppath.
        /// </summary>
        private static string appPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Gets the user's application data folder, %AppData%\schluesselverwaltung5, the folder the
        /// log files and the YAML signing settings also use. The folder is created if it does not
        /// exist yet, so the user files can be written into it.
        /// </summary>
        public static string AppFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), KnownValues.ApplicationFolder);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Sets the installation folder from which the config folder, the test folder and the
        /// Source* files are resolved.
        /// </summary>
        /// <param name="path">Installation folder, usually AppDomain.CurrentDomain.BaseDirectory.</param>
        public static void SetAppath(string path)
        {
            appPath = path;
        }

        /// <summary>
        /// Gets the "config" folder of the installation, which holds the files shipped with the
        /// program, for example the spelling dictionaries "de-DE.dic" and "de-DE.aff".
        /// </summary>
        public static string ConfigFolderPath => Path.Combine(appPath, "config");

        /// <summary>
        /// Gets the folder of sample files, one per file type, whose associated icons are shown
        /// for the stored files.
        /// </summary>
        public static string TestFolderPath => Path.Combine(appPath, "testfiles");

        /// <summary>
        /// Gets the folder that holds the client certificate for the database connection. The file
        /// name itself comes from the database preset file.
        /// </summary>
        public static string ClientCertPath => ConfigFolderPath;

        /// <summary>
        /// Gets the certificate file that encrypts and decrypts the barcode keys.
        /// </summary>
        public static string BarcodeCertFileName => Path.Combine(ConfigFolderPath, "barcodepublic.pfx");

        /// <summary>
        /// Gets the user's backup file of the barcode keys: IV, key and check data as Base64, one
        /// per line.
        /// </summary>
        public static string BarcodeBackupFile => Path.Combine(AppFolder, "barcodebackup.txt");

        /// <summary>
        /// Gets the file the barcode keys are restored from; it has the layout of the backup file.
        /// </summary>
        public static string RestoreBarcodeFile => Path.Combine(AppFolder, "barcoderestore.txt");

        /// <summary>
        /// Gets the LiteDB file with the key cabinet layouts.
        /// </summary>
        public static string ConfigSchluesselkastenDefFile => Path.Combine(ConfigFolderPath, "schluesselkasten.db");

        /// <summary>
        /// Gets the user's YAML file with the database connection settings.
        /// </summary>
        public static string DbPresetFile => Path.Combine(AppFolder, "dbpreset.yml");

        /// <summary>
        /// Gets the shipped database connection settings that are copied to DbPresetFile.
        /// </summary>
        public static string SourceDbPresetFile => Path.Combine(ConfigFolderPath, "dbpreset.yml");

        /// <summary>
        /// Gets the user's certificate file that signs the created PDF files.
        /// </summary>
        public static string PdfSignCertFileName => Path.Combine(AppFolder, "pdfsign.pfx");

        /// <summary>
        /// Gets the shipped signing certificate that is copied to PdfSignCertFileName.
        /// </summary>
        public static string SourcePdfSignCertFileName => Path.Combine(ConfigFolderPath, "pdfsign.pfx");

        /// <summary>
        /// Gets the user's signature image that is drawn into signed PDF files.
        /// </summary>
        public static string PdfSignImage => Path.Combine(AppFolder, "pdfsign.png");

        /// <summary>
        /// Gets the shipped signature image that is copied to PdfSignImage.
        /// </summary>
        public static string SourcePdfSignImage => Path.Combine(ConfigFolderPath, "pdfsign.png");

        /// <summary>
        /// Gets the user's YAML signing settings for PDF files made from spreadsheets, the file
        /// YamlConfigXlsxPdfSign reads.
        /// </summary>
        public static string PdfSignXlsxConfigFileName => Path.Combine(AppFolder, "pdfxlsxsign.yml");

        /// <summary>
        /// Gets the shipped spreadsheet signing settings that are copied to
        /// PdfSignXlsxConfigFileName.
        /// </summary>
        public static string SourcePdfSignXlsxConfigFileName => Path.Combine(ConfigFolderPath, "pdfxlsxsign.yml");

        /// <summary>
        /// Gets the user's YAML signing settings for PDF files made from documents, the file
        /// YamlConfigDocxPdfSign reads.
        /// </summary>
        public static string PdfSignDocxConfigFileName => Path.Combine(AppFolder, "pdfdocxsign.yml");

        /// <summary>
        /// Gets the shipped document signing settings that are copied to
        /// PdfSignDocxConfigFileName.
        /// </summary>
        public static string SourcePdfSignDocxConfigFileName => Path.Combine(ConfigFolderPath, "pdfdocxsign.yml");

        /// <summary>
        /// Gets the user's marker file whose presence switches the program to English.
        /// </summary>
        public static string UserLocalLanguageFileEn => Path.Combine(AppFolder, "language_en.txt");

        /// <summary>
        /// Gets the marker file in the installation's config folder whose presence switches the
        /// program to English for every user.
        /// </summary>
        public static string CommonLocalLanguageFileEn => Path.Combine(ConfigFolderPath, "language_en.txt");
    }
}
