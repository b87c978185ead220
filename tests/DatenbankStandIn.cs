using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;

// The collections share the program's static database connection and the user's files in
// %AppData%\schluesselverwaltung5, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Starts the data layer on a fresh database stand-in as BusinessFunktionen.DatenbankStarten
    /// does: licence edition, user files, the database named by the user's settings file, user and
    /// mandant, files and icons, barcode keys read, backed up and verified. The user's files are
    /// put back as they were afterwards.
    /// </summary>
    public class DatenbankStandIn : MongoStandIn
    {
        private List<DateiSicherung> sicherungen;

        /// <summary>
        /// The errors that the start reported.
        /// </summary>
        public List<KeyErrorEventArg> Fehler { get; } = new List<KeyErrorEventArg>();

        public DatenSetup Setup { get; private set; }

        public ProgramDetails Details { get; private set; }

        protected override void Verbinden(string url)
        {
            if (sicherungen == null)
            {
                sicherungen = new[]
                {
                    PathAndFiles.DbPresetFile, PathAndFiles.PdfSignCertFileName, PathAndFiles.PdfSignDocxConfigFileName,
                    PathAndFiles.PdfSignXlsxConfigFileName, PathAndFiles.PdfSignImage, PathAndFiles.BarcodeBackupFile, PathAndFiles.ConfigSchluesselkastenDefFile,
                    // LiteDB leaves its log file beside the key-cabinet layouts under Mono.
                    Path.Combine(Path.GetDirectoryName(PathAndFiles.ConfigSchluesselkastenDefFile),
                        Path.GetFileNameWithoutExtension(PathAndFiles.ConfigSchluesselkastenDefFile) + "-log.db"),
                }.Select(datei => new DateiSicherung(datei)).ToList();
            }
            File.WriteAllText(PathAndFiles.DbPresetFile, $"TxtModus: ATLAS\nTxtUrl: {url}\n");
            File.Delete(PathAndFiles.BarcodeBackupFile);
            Starten();
        }

        protected virtual void Starten()
        {
            Setup = new DatenSetup();
            Setup.LoadEssentials();
            Details = Setup.GetDetails();
            var daten = new Datenfunktionen();
            daten.ErrorFired += (sender, e) => Fehler.Add(e);
            daten.CreateUserFiles();
            daten.DatenbankStarten(Setup.Anzahl, Setup.CanChangeIp);
            DatenbankKeyUser.GetCurrentUser();
            var currentuser = DatenbankKeyUser.CurrentUser;
            currentuser.CurrentMandant = DatenbankKeyMandant.GetCurrentMandant(currentuser);
            Datenfunktionen.SetMongoUserContext(currentuser);
            DatenbankDateiManagement.CreateFilesAndIcons();
            var barcode = new DatenbankKeyBarcode();
            barcode.ErrorFired += (sender, e) => Fehler.Add(e);
            barcode.ReadBarcodeKeysIntoSingleton();
            barcode.BackupBarcodeCrypt();
            barcode.VerifyBackupBarcode();
        }

        public override void Dispose()
        {
            base.Dispose();
            sicherungen.ForEach(sicherung => sicherung.Dispose());
        }
    }

    [CollectionDefinition("Datenbank")]
    public class DatenbankCollection : ICollectionFixture<DatenbankStandIn>
    {
    }
}
