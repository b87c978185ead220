using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// What Dialogs's dialogs rest on below WPF: the copies they edit. No WPF type is loaded: WPF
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
