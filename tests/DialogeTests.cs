using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// What part 002's dialogs rest on below WPF: their texts (DialogResource.resx), read as the
    /// dialogs and the main window read them, and the copies they edit. No WPF type is loaded: WPF
    /// does not run under Mono.
    /// </summary>
    [Collection("Business")]
    public class DialogeTests
    {
        public DialogeTests(BusinessStandIn standIn)
        {
            Assert.Empty(standIn.Fehler);
        }

        /// <summary>
        /// A key that a list shows (the return date of a permanent loan) and a key that a caller
        /// formats (the title of the list of cylinders that a key locks) give their texts; an
        /// unknown or empty key gives "Fehler".
        /// </summary>
        [Fact]
        public void LokalisierterText_GivesTheDialogTextOfAKeyThatACallerUses()
        {
            var texte = new OwnTextResource();

            Assert.Equal("Dauerleihe", texte.LokalisierterText("DateConverterContinousLoan"));
            Assert.Contains("Haupttor", string.Format(CultureInfo.CurrentCulture, texte.LokalisierterText("FRMTITLESCHLIESSTZYLINDER"), "Haupttor"));
            Assert.Equal("Fehler", texte.LokalisierterText("GIBTESNICHT"));
            Assert.Equal("Fehler", new LanguageSupport().LokalisierterText(""));
        }

        /// <summary>
        /// Every text that the DialogResource class reads is in the resource, so no dialog shows an
        /// empty label.
        /// </summary>
        [Fact]
        public void DialogResource_HoldsEveryTextThatItsPropertiesRead()
        {
            var resource = typeof(OwnTextResource).Assembly.GetType("Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties.DialogResource");
            var properties = resource.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(property => property.PropertyType == typeof(string)).ToList();

            Assert.True(properties.Count > 1500);
            Assert.Empty(properties.Where(property => string.IsNullOrEmpty((string)property.GetValue(null))).Select(property => property.Name));
        }

        /// <summary>
        /// Every record that a dialog edits is copied first (FrmHelper.Clone), so a cancelled
        /// dialog leaves the caller's record as it was: each record as the database gives it (the
        /// demo data, which holds no key group and no site plan) copies whole and shares nothing.
        /// </summary>
        [Fact]
        public void Clone_CopiesEveryRecordThatADialogEditsWhole()
        {
            object[] records =
            {
                DatenbankKeyAnlage.ListeAllerAnlagen().First(), DatenbankKeyLiegenschaft.ListeAllerLiegenschaften().First(),
                DatenbankKeyObjekt.ListeAllerObjekte().First(), DatenbankKeySchluessel.ListeAllerSchluessel().First(),
                new KeySchluesselgruppe { Bezeichnung = "G" }, DatenbankKeyTuer.ListeAllerTueren().First(),
                DatenbankKeyZylinder.ListeAllerZylinder().First(), new KeyLageplan { Bezeichnung = "P" },
                DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten().First(),
                new KeyBewegungInformationen { Anzahl = 2, Schluessel = new KeySchluessel() },
                new KeyEntleiheInformationen { Anzahl = 1, AusleihDatum = new DateTime(2026, 1, 2) }, new KeyEntleiheInformationenExtended()
            };
            foreach (object record in records)
            {
                Assert.IsType(record.GetType(), FrmHelper.Clone(record));
            }

            var person = DatenbankKeyPerson.ListeAllerPersonen().First();
            Assert.Equal(person.Adresse.Name1, FrmHelper.Clone(person).Adresse.Name1);
            var schliessanlage = DatenbankKeySchliessanlage.ListeAllerSchliessanlagen().First();
            string ort = schliessanlage.Hersteller.Ort;
            FrmHelper.Clone(schliessanlage).Hersteller.Ort = ort + "x";
            Assert.Equal(ort, schliessanlage.Hersteller.Ort);
        }
    }
}
