/*
 * Checks what the shared fixture's start left behind, and that a licence file which is not valid
 * keeps the free edition. The first test only reads the fixture's Fehler, Setup and Details and
 * the static data-layer state. The second test builds its own DatenSetup from a temporary file.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    [Collection("Datenbank")]
    public class DatenbankStartTests
    {
        private readonly DatenbankStandIn standIn;

        public DatenbankStartTests(DatenbankStandIn standIn)
        {
            this.standIn = standIn;
        }

        [Fact]
        public void Start_WithoutLicenceRunsTheFreeEditionWithUserFilesUserAndBarcodeKeys()
        {
            // Any error event raised during the start would be listed here.
            Assert.Empty(standIn.Fehler);
            // The edition name is a localized text, so it is compared through Laden and not as a
            // literal.
            Assert.Equal(new Laden().LokalisierterText("XFREE"), standIn.Details.LicenseVersion);
            Assert.Equal("-", standIn.Details.UserName);
            Assert.Equal(15, standIn.Setup.Anzahl);
            Assert.False(standIn.Setup.CanChangeIp);
            // The Anzahl passed to DatenbankStarten reaches the database singleton as
            // NumberOfDataSets.
            Assert.Equal(15, BaseSingle.GetDatabase().NumberOfDataSets);
            // The fixture deletes the barcode backup before starting, so its presence shows that
            // the start wrote it.
            foreach (var datei in new[] { PathAndFiles.PdfSignCertFileName, PathAndFiles.PdfSignDocxConfigFileName, PathAndFiles.PdfSignXlsxConfigFileName, PathAndFiles.PdfSignImage, PathAndFiles.BarcodeBackupFile })
            {
                Assert.True(File.Exists(datei), datei);
            }
            var user = DatenbankKeyUser.CurrentUser.CurrentUser;
            // The start creates the current user from the Windows account and makes it an admin.
            Assert.Equal(WindowsIdentity.GetCurrent().Name, user.UserName);
            Assert.True(user.IsAdmin);
            Assert.Equal("Standard", BaseSingle.GetCurrentUser.CurrentMandant.Bezeichnung);
            Assert.Equal("*.*", Datenfunktionen.GetFilesAndIcons().First().Extension);
        }

        [Fact]
        public void Licence_AFileThatIsNotValidLeavesTheFreeEdition()
        {
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            File.WriteAllText(datei, "<License><Customer><Name>Erika</Name><Email>erika@example.org</Email></Customer>" +
                "<AdditionalAttributes><Attribute name=\"" + new Laden().LokalisierterText("XP") + "\">true</Attribute></AdditionalAttributes></License>");
            var setup = new DatenSetup();

            // The file is deleted right after loading, so everything below must come from what
            // LoadEssentials read.
            setup.LoadEssentials(datei);
            File.Delete(datei);

            // License is set even though the file is refused, while Version, UserEMail, Anzahl and
            // CanChangeIp keep their free-edition values.
            Assert.NotNull(DatenSetup.License);
            Assert.Equal(new[] { new Laden().LokalisierterText("XFREE") }, setup.Version);
            Assert.Equal(new Laden().LokalisierterText("XFREE"), setup.GetDetails().LicenseVersion);
            Assert.Equal("-", setup.UserEMail);
            Assert.Equal(15, setup.Anzahl);
            Assert.False(setup.CanChangeIp);
        }
    }
}
