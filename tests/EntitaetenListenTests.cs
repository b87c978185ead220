/*
 * Tests the list helpers of the entity layer: KeyZuordnungHelper.ConvertToDictionary,
 * ConvertToPersonen on key and cylinder loan collections, and Vergleiche, which compares two
 * records and returns KeyHistorieData entries for the history. The Vergleiche tests use the two
 * call shapes named in the in-file comments: a change as old.Vergleiche(new, false) and a creation
 * as new.Vergleiche(null, true). AssertEintrag then demands exactly one entry per field name with
 * the expected old and new text. Schluessel and Person build a fresh record on every call, so the
 * two sides of a comparison never share an instance.
 */
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    public class EntitaetenListenTests
    {
        [Fact]
        public void ConvertToDictionary_HoldsEachRightValueOnce()
        {
            // P1 and P3 both point to S1, so the right value S1 occurs twice while S2 occurs once.
            var liste = new KeyZuordnungCollection
            {
                new KeyZuordnung { LinkerWert = "P1", RechterWert = "S1" },
                new KeyZuordnung { LinkerWert = "P2", RechterWert = "S2" },
                new KeyZuordnung { LinkerWert = "P3", RechterWert = "S1" }
            };

            var dict = KeyZuordnungHelper.ConvertToDictionary(liste);

            // The dictionary is keyed by the right value, and the duplicate S1 yields a single
            // key; the keys are sorted because dictionary order is not defined.
            Assert.Equal(new[] { "S1", "S2" }, dict.Keys.OrderBy(k => k, StringComparer.Ordinal));
            // The value stored under S2 is S2 itself, not its left value P2.
            Assert.Equal("S2", dict["S2"]);
            // An empty collection gives an empty dictionary, not null.
            Assert.Empty(KeyZuordnungHelper.ConvertToDictionary(new KeyZuordnungCollection()));
        }

        [Fact]
        public void ConvertToPersonen_GivesTheDistinctPersonsByIdInFirstSeenOrder()
        {
            // nochmalA is a separate instance carrying the same Id as a, so duplicates have to be
            // found by Id, not by reference.
            KeyPerson a = new KeyPerson("A"), b = new KeyPerson("B"), nochmalA = new KeyPerson("A");

            // A new loan carries a person without Id; such loans and loans without person are skipped.
            var schluessel = new KeySchluesselEntleiheCollection
            {
                new KeySchluesselEntleihe { BetroffenePerson = a },
                new KeySchluesselEntleihe(),
                new KeySchluesselEntleihe { BetroffenePerson = b },
                new KeySchluesselEntleihe { BetroffenePerson = nochmalA },
                new KeySchluesselEntleihe { BetroffenePerson = null }
            };
            // Of the five loans only a and b remain: the loan with a person lacking an Id, the
            // null person and the repeated Id A all drop out.
            var personen = schluessel.ConvertToPersonen();
            Assert.Equal(2, personen.Count);
            // Assert.Same shows that the first instance seen for an Id is kept, so a wins over
            // nochmalA.
            Assert.Same(a, personen[0]);
            Assert.Same(b, personen[1]);

            // The same rules apply to cylinder loans; this time b comes first, so the result order
            // follows the list, not the Id.
            var zylinder = new KeyZylinderEntleiheCollection
            {
                new KeyZylinderEntleihe(),
                new KeyZylinderEntleihe { BetroffenePerson = b },
                new KeyZylinderEntleihe { BetroffenePerson = null },
                new KeyZylinderEntleihe { BetroffenePerson = a },
                new KeyZylinderEntleihe { BetroffenePerson = new KeyPerson("B") }
            };
            // The new person with Id B is dropped in favour of b, which appeared earlier.
            personen = zylinder.ConvertToPersonen();
            Assert.Equal(2, personen.Count);
            Assert.Same(b, personen[0]);
            Assert.Same(a, personen[1]);
        }

        [Fact]
        public void Vergleiche_OfAChangedKey_GivesNullWhenEqualAndOldAndNewValueOfEachChangedField()
        {
            // DatenbankHistorieHelper diffs a change as alt.Vergleiche(neu, false).
            Assert.Null(Schluessel().Vergleiche(Schluessel(), false));

            // Two fields change; all the other fields stay equal and must produce no entry.
            var neu = Schluessel();
            neu.Bezeichnung = "Nebentor";
            neu.Leihfrist = 14;
            var diff = Schluessel().Vergleiche(neu, false);

            // Exactly two entries, one for each changed field.
            Assert.Equal(2, diff.Count);
            AssertEintrag(diff, "HistorieFeldBezeichnung", "Haupttor", "Nebentor");
            // The key's loan period of 31 and the new 14 are compared as text.
            AssertEintrag(diff, "HistorieFeldLeihfrist", "31", "14");
        }

        [Fact]
        public void Vergleiche_OfANewKeyAgainstNothing_RecordsItsValuesAsNewValues()
        {
            // DatenbankHistorieHelper records a creation as neu.Vergleiche(null, true).
            var diff = Schluessel().Vergleiche(null, true);

            // Against nothing, the old side shows "-" for the text field, "-1" for the loan period
            // and "False" for the flag; the new side holds the fresh key's values, a loan period
            // of 31 and loanable.
            AssertEintrag(diff, "HistorieFeldBezeichnung", "-", "Haupttor");
            AssertEintrag(diff, "HistorieFeldLeihfrist", "-1", "31");
            AssertEintrag(diff, "HistorieFeldAusleihbar", "False", "True");
        }

        [Fact]
        public void Vergleiche_OfAPerson_IncludesAddressChangesAndIgnoresDateDifferencesBelowASecond()
        {
            var alt = Person();
            var neu = Person();
            // Half a second apart still counts as equal, so there is no entry and the result is
            // null.
            neu.Austritt = alt.Austritt.AddMilliseconds(500);
            Assert.Null(alt.Vergleiche(neu, false));

            // One address field and the exit date change, giving two entries, so the address is
            // compared together with the person's own fields.
            neu.Adresse.Ort = "Köln";
            neu.Austritt = alt.Austritt.AddDays(1);
            var diff = alt.Vergleiche(neu, false);

            Assert.Equal(2, diff.Count);
            // Address fields keep their plain names inside the person's history.
            AssertEintrag(diff, "Ort", "Bonn", "Köln");
            Assert.Contains(diff, h => h.FieldName == "HistorieFeldAustritt");

            // When a person is created, its exit date is the new value, like every other field.
            var austritt = Assert.Single(Person().Vergleiche(null, true), h => h.FieldName == "HistorieFeldAustritt");
            // The new side carries the formatted exit date; the old side holds only a placeholder
            // without it.
            Assert.Contains("2024", austritt.NewValue);
            Assert.DoesNotContain("2024", austritt.OldValue);
        }

        /// <summary>
        /// Assert.Single fails on zero or on several matches, so every call also checks that the
        /// field was reported only once.
        /// </summary>
        private static void AssertEintrag(KeyHistorieDataCollection diff, string feld, string alt, string neu)
        {
            var eintrag = Assert.Single(diff, h => h.FieldName == feld);
            Assert.Equal(alt, eintrag.OldValue);
            Assert.Equal(neu, eintrag.NewValue);
        }

        /// <summary>
        /// A fresh key with the same content on every call, so the two sides of a comparison are
        /// independent but equal.
        /// </summary>
        private static KeySchluessel Schluessel()
        {
            return new KeySchluessel("S1") { Bezeichnung = "Haupttor" };
        }

        private static KeyPerson Person()
        {
            // The exit time is on a whole second, so adding 500 ms stays within the same second.
            var person = new KeyPerson("P1") { Austritt = new DateTime(2024, 3, 5, 9, 0, 0) };
            person.Adresse.Name1 = "Müller";
            person.Adresse.Ort = "Bonn";
            return person;
        }
    }
}
