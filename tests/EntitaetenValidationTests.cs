/*
 * Checks the FluentValidation rules behind IsValid and Validiere for master data, loans, returns,
 * history entries, and movement and receipt information. Validiere returns a ValidationResult,
 * which Fehler reduces to the sorted, distinct names of the failing properties, so a test can
 * state exactly which fields fail; IsValid gives only the yes or no answer. The builders at the
 * end return a fresh valid object around the fixed Ausleihe time. Each test breaks one field at a
 * time, so every error can be traced to that field. Where IsValid or Validiere takes a boolean, it
 * selects one of two rule sets.
 */
using System;
using System.Linq;
using FluentValidation.Results;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    public class EntitaetenValidationTests
    {
        /// <summary>
        /// Fixed loan time that every date in the tests is derived from.
        /// </summary>
        private static readonly DateTime Ausleihe = new DateTime(2024, 3, 5, 9, 0, 0);

        [Fact]
        public void IsValid_RejectsABlankRequiredTextFieldOfMasterDataAndAssignments()
        {
            // Each required text must reject null, empty and blank values and accept a normal one.
            AssertPflichtfeld(b => new KeySchluessel { Bezeichnung = b }.IsValid());
            AssertPflichtfeld(b => new KeySchluesselgruppe { Bezeichnung = b }.IsValid());
            AssertPflichtfeld(b => new KeySchluesselkasten { Bezeichnung = b }.IsValid());
            AssertPflichtfeld(b => new KeySchliessanlage { Bezeichnung = b }.IsValid());
            AssertPflichtfeld(b => new KeyZylinder { Bezeichnung = b }.IsValid());
            AssertPflichtfeld(b => new KeyLageplan { Bezeichnung = b }.IsValid());
            // A KeyAnlage needs no Kurzbezeichnung; it stays empty here.
            AssertPflichtfeld(b => new KeyAnlage { Bezeichnung = b }.IsValid());
            // Types with two required texts are tested once per field with the other field filled,
            // so one rule cannot hide a missing other.
            AssertPflichtfeld(b => new KeyTuer { Bezeichnung = b, Kurzbezeichnung = "T1" }.IsValid());
            AssertPflichtfeld(k => new KeyTuer { Bezeichnung = "Haupttür", Kurzbezeichnung = k }.IsValid());
            AssertPflichtfeld(b => new KeyObjekt { Bezeichnung = b, Kurzbezeichnung = "VW" }.IsValid());
            AssertPflichtfeld(k => new KeyObjekt { Bezeichnung = "Verwaltung", Kurzbezeichnung = k }.IsValid());
            AssertPflichtfeld(b => new KeyLiegenschaft { Bezeichnung = b, Kurzbezeichnung = "HS" }.IsValid());
            AssertPflichtfeld(k => new KeyLiegenschaft { Bezeichnung = "Hauptsitz", Kurzbezeichnung = k }.IsValid());
            // Both sides of an assignment are required.
            AssertPflichtfeld(l => new KeyZuordnung { LinkerWert = l, RechterWert = "P1" }.IsValid());
            AssertPflichtfeld(r => new KeyZuordnung { LinkerWert = "S1", RechterWert = r }.IsValid());
            AssertPflichtfeld(e => new KeyLageplanElement { Element = e, Lageplan = "L1" }.IsValid());
            AssertPflichtfeld(l => new KeyLageplanElement { Element = "T1", Lageplan = l }.IsValid());
        }

        [Fact]
        public void Person_IsValidExactlyWhenItsAddressHasName1()
        {
            // Only the address is checked, so empty person fields do not matter.
            var person = new KeyPerson { Abteilung = null, Email = null };
            // With Name1 unset the person fails, even though every other field passes.
            Assert.False(person.IsValid());
            person.Adresse.Name1 = "Müller";
            Assert.True(person.IsValid());

            // KeyPersonExtended follows the same rule, and a single space counts as blank.
            var erweitert = new KeyPersonExtended();
            erweitert.Adresse.Name1 = " ";
            Assert.False(erweitert.IsValid());
            erweitert.Adresse.Name1 = "Müller";
            Assert.True(erweitert.IsValid());
        }

        [Fact]
        public void KeyEntleihe_RequiresArticlePersonLoanDateAndCount()
        {
            // A permanent loan is checked by the same rules, bar the return date (next test).
            Assert.True(Leihe(false).IsValid());

            // Emptying the article gives exactly one error, on AusgeliehenerArtikel.
            var ohneArtikel = Leihe(false);
            ohneArtikel.AusgeliehenerArtikel = "";
            Assert.Equal(new[] { "AusgeliehenerArtikel" }, Fehler(ohneArtikel.Validiere()));

            var ohnePerson = Leihe(false);
            ohnePerson.AusgeliehenAn = " ";
            Assert.Equal(new[] { "AusgeliehenAn" }, Fehler(ohnePerson.Validiere()));

            var ohneDatum = Leihe(false);
            ohneDatum.AusleihDatum = DateTime.MinValue;
            // Both ends of the DateTime range are rejected as a loan date.
            Assert.Contains("AusleihDatum", Fehler(ohneDatum.Validiere()));

            var maxDatum = Leihe(false);
            maxDatum.AusleihDatum = DateTime.MaxValue;
            // With MaxValue, the return date fourteen days after Ausleihe is no longer later than
            // the loan date, so RueckgabeDatum fails too; that is why Contains is used instead of
            // Equal.
            Assert.Contains("AusleihDatum", Fehler(maxDatum.Validiere()));

            var ohneAnzahl = Leihe(false);
            ohneAnzahl.Anzahl = 0;
            // Zero items is rejected.
            Assert.Equal(new[] { "Anzahl" }, Fehler(ohneAnzahl.Validiere()));
        }

        [Fact]
        public void KeyEntleihe_NeedsAReturnDateStrictlyAfterTheLoanDate_UnlessDauerleihe()
        {
            var leihe = Leihe(false);
            // Equal loan and return dates fail, because the return must be strictly later.
            leihe.RueckgabeDatum = Ausleihe;
            Assert.Equal(new[] { "RueckgabeDatum" }, Fehler(leihe.Validiere()));

            // A permanent loan has no return date at all.
            var dauerleihe = Leihe(true);
            // For a permanent loan, MinValue stands for "no return date".
            dauerleihe.RueckgabeDatum = DateTime.MinValue;
            Assert.True(dauerleihe.IsValid());
        }

        [Fact]
        public void KeyRueckgabe_RequiresArticlePersonLoanDateAndPositiveCount_ButNoReturnDate()
        {
            // Each copy below breaks one field, and a null RueckgabeVon counts as missing just as
            // an empty article does.
            Assert.True(Rueckgabe().IsValid());

            var r = Rueckgabe();
            r.BetroffenerArtikel = "";
            Assert.False(r.IsValid());
            r = Rueckgabe();
            r.RueckgabeVon = null;
            Assert.False(r.IsValid());
            r = Rueckgabe();
            r.AusleihDatum = DateTime.MinValue;
            Assert.False(r.IsValid());
            r = Rueckgabe();
            r.Anzahl = 0;
            Assert.False(r.IsValid());
        }

        [Fact]
        public void KeyHistorieData_RequiresItsKeyFieldsAndADate_ButAcceptsEmptyOldAndNewValues()
        {
            // The builder's empty old and new values pass.
            Assert.True(Historie().IsValid());

            var h = Historie();
            h.OldValue = null;
            h.NewValue = null;
            // Null old and new values fail, while empty strings were accepted.
            Assert.Equal(new[] { "NewValue", "OldValue" }, Fehler(h.Validiere()));

            h = Historie();
            h.FieldName = "";
            h.Entity = "";
            h.SetId = " ";
            h.Eintragstyp = null;
            h.ChangeDate = DateTime.MinValue;
            // All five key fields broken at once give one error name each, sorted ordinally by
            // Fehler.
            Assert.Equal(new[] { "ChangeDate", "Eintragstyp", "Entity", "FieldName", "SetId" }, Fehler(h.Validiere()));
        }

        [Fact]
        public void KeyLageplanElement_AcceptsZeroOffsetsButNotNegativeOnes()
        {
            // Offsets of zero are allowed.
            var element = new KeyLageplanElement { Element = "T1", Lageplan = "L1", OffsetX = 0, OffsetY = 0 };
            Assert.True(element.IsValid());

            element.OffsetX = -1;
            // Each negative offset is reported on its own field.
            Assert.Equal(new[] { "OffsetX" }, Fehler(element.Validiere()));
            element.OffsetX = 10;
            element.OffsetY = -1;
            Assert.Equal(new[] { "OffsetY" }, Fehler(element.Validiere()));
        }

        [Fact]
        public void KeyEntleiheInformationen_AcceptsAnIssueOnlyWithStockANegativeCountAndALaterReturnDate()
        {
            // Built the way BusinessSchluesselBewegung.KonvertToKeyEntleiheInformationen builds it.
            Assert.True(Information(false).IsValid(true));

            // An issue counts as -1 against 2 available; with nothing available, only the stock
            // rule fails.
            var info = Information(false);
            info.Verfuegbar = 0;
            Assert.Equal(new[] { "Verfuegbar" }, Fehler(info.Validiere(true)));

            info = Information(false);
            info.Anzahl = 0;
            // Zero is rejected even though negative counts pass.
            Assert.Equal(new[] { "Anzahl" }, Fehler(info.Validiere(true)));

            info = Information(false);
            info.RueckgabeDatum = info.AusleihDatum;
            // Equal dates fail here too; the return date must be later than the loan date.
            Assert.Equal(new[] { "RueckgabeDatum" }, Fehler(info.Validiere(true)));
        }

        [Fact]
        public void KeyEntleiheInformationen_Dauerleihe_RequiresALoanDateAndAnUnsetReturnDate()
        {
            Assert.True(Information(true).IsValid(true));

            var info = Information(true);
            // For a permanent loan, any set return date is an error, even one fourteen days after
            // the loan.
            info.RueckgabeDatum = Ausleihe.AddDays(14);
            Assert.Equal(new[] { "RueckgabeDatum" }, Fehler(info.Validiere(true)));

            info = Information(true);
            info.AusleihDatum = DateTime.MinValue;
            // A permanent loan still needs its loan date.
            Assert.Equal(new[] { "AusleihDatum" }, Fehler(info.Validiere(true)));
        }

        [Fact]
        public void KeyBewegungInformationen_ChecksOnlyTheRuleSetTheFlagChooses()
        {
            var bewegung = new KeyBewegungInformationen { Anzahl = 1, VorgangsDatum = Ausleihe };
            // Neither key nor cylinder is set, so the true set reports Schluessel and the false
            // set reports Zylinder.
            Assert.Equal(new[] { "Schluessel" }, Fehler(bewegung.Validiere(true)));
            Assert.Equal(new[] { "Zylinder" }, Fehler(bewegung.Validiere(false)));

            bewegung.Schluessel = new KeySchluessel("S1");
            Assert.True(bewegung.IsValid(true));
            // The false set checks the cylinder, which is still missing.
            Assert.False(bewegung.IsValid(false));
            // Setting the cylinder replaces the key.
            bewegung.Zylinder = new KeyZylinder("Z1");
            Assert.True(bewegung.IsValid(false));
            Assert.False(bewegung.IsValid(true));

            // Removals are negative, so only zero is rejected; both sets need a date.
            bewegung.Anzahl = -2;
            Assert.True(bewegung.IsValid(false));
            bewegung.Anzahl = 0;
            bewegung.VorgangsDatum = DateTime.MinValue;
            // The true set now fails on three fields: a count of zero, the MinValue date, and the
            // key, which the cylinder replaced.
            Assert.Equal(new[] { "Anzahl", "Schluessel", "VorgangsDatum" }, Fehler(bewegung.Validiere(true)));
            Assert.Equal(new[] { "Anzahl", "VorgangsDatum" }, Fehler(bewegung.Validiere(false)));
        }

        [Fact]
        public void Belege_CheckThePersonAndOnlyTheListOfTheChosenRuleSet()
        {
            // A new receipt is valid under both rule sets, so it starts with a person and both
            // lists.
            var ausgabe = new KeyAusgabeBelegInformationen();
            Assert.True(ausgabe.IsValid(true));
            Assert.True(ausgabe.IsValid(false));
            // With both lists and the person cleared, each set reports the person plus only its
            // own list.
            ausgabe.SetSchluesselEntleihen(null);
            ausgabe.SetZylinderEntleihen(null);
            ausgabe.Person = null;
            Assert.Equal(new[] { "Person", "SchluesselEntleihen" }, Fehler(ausgabe.Validiere(true)));
            Assert.Equal(new[] { "Person", "ZylinderEntleihen" }, Fehler(ausgabe.Validiere(false)));

            var rueckgabe = new KeyRueckgabeBelegInformationen();
            Assert.True(rueckgabe.IsValid(true));
            Assert.True(rueckgabe.IsValid(false));
            rueckgabe.SetSchluesselRueckgaben(null);
            rueckgabe.SetZylinderRueckgaben(null);
            rueckgabe.Person = null;
            // The errors are named SchluesselRueckgabe and ZylinderRueckgabe, not after the setter
            // methods.
            Assert.Equal(new[] { "Person", "SchluesselRueckgabe" }, Fehler(rueckgabe.Validiere(true)));
            Assert.Equal(new[] { "Person", "ZylinderRueckgabe" }, Fehler(rueckgabe.Validiere(false)));
        }

        /// <summary>
        /// The delegate builds an object with the given value in the field under test; Haupttor
        /// must pass, and null, empty and whitespace must fail.
        /// </summary>
        private static void AssertPflichtfeld(Func<string, bool> istGueltigMit)
        {
            Assert.True(istGueltigMit("Haupttor"));
            Assert.False(istGueltigMit(null));
            Assert.False(istGueltigMit(""));
            Assert.False(istGueltigMit("  "));
        }

        private static string[] Fehler(ValidationResult result)
        {
            // Distinct because FluentValidation can report several failed rules for one property;
            // the ordinal sort gives the expected arrays a stable order.
            return result.Errors.Select(e => e.PropertyName).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Fresh valid key loan: a permanent loan gets MinValue as its return date, otherwise the
        /// return is fourteen days after Ausleihe.
        /// </summary>
        private static KeyEntleihe Leihe(bool dauerleihe)
        {
            return new KeyEntleihe(AusleihTyp.Schluessel)
            {
                AusgeliehenerArtikel = "S1",
                AusgeliehenAn = "P1",
                Anzahl = 1,
                AusleihDatum = Ausleihe,
                RueckgabeDatum = dauerleihe ? DateTime.MinValue : Ausleihe.AddDays(14),
                Dauerleihe = dauerleihe
            };
        }

        private static KeyRueckgabe Rueckgabe()
        {
            // RueckgabeDatum stays unset and is not checked.
            return new KeyRueckgabe { BetroffenerArtikel = "S1", RueckgabeVon = "P1", AusleihDatum = Ausleihe, Anzahl = 1 };
        }

        private static KeyHistorieData Historie()
        {
            // Empty old and new values, with every key field filled and the fixed change date.
            return new KeyHistorieData
            {
                OldValue = "",
                NewValue = "",
                FieldName = "HistorieFeldBezeichnung",
                Entity = "KeySchluessel",
                SetId = "S1",
                Eintragstyp = "Update",
                ChangeDate = Ausleihe
            };
        }

        private static KeyEntleiheInformationen Information(bool dauerleihe)
        {
            // Valid issue of one item (Anzahl -1) against 2 available, with the return 31 days
            // after the loan, or MinValue for a permanent loan.
            return new KeyEntleiheInformationen
            {
                Anzahl = -1,
                Verfuegbar = 2,
                AusleihDatum = Ausleihe,
                RueckgabeDatum = dauerleihe ? DateTime.MinValue : Ausleihe.AddDays(31),
                Dauerleihe = dauerleihe,
                Schluessel = new KeySchluessel("S1")
            };
        }
    }
}
