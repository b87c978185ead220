/*
 * Exercises the static data-layer classes for sites, plants, objects, doors and their assignments
 * against the database that the collection fixture has started. Each test names its records with
 * the string from Unique(). It queries by that string or by parents it created itself, so records
 * that other tests left in the same store do not reach its results. Parents are linked to children
 * only through Zuordnen, which replaces the parent's assignments of a type. The tests then check
 * reads, the hierarchy queries built on the assignments, deletes, and how null input and store
 * errors are reported.
 */
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The collection name ties this class to DatenbankCollection. xUnit therefore builds one
    /// DatenbankStandIn, which starts the database, before any test in the collection runs.
    /// </summary>
    [Collection("Datenbank")]
    public class DatenbankStammdatenTests
    {
        /// <summary>
        /// The fixture is not stored. Asking for it is enough to make xUnit start the database
        /// before these tests.
        /// </summary>
        public DatenbankStammdatenTests(DatenbankStandIn standIn)
        {
        }

        /// <summary>
        /// The list that BusinessFunktionen writes for the children checked in a dialog: parent left, child right.
        /// </summary>
        private static KeyZuordnungCollection Zuordnungen(KeyMatrix typ, KeyCompound parent, params KeyCompound[] kinder)
        {
            // Each child yields one assignment with the given type and the parent's Id on the
            // left. For a parent P and children c1 and c2 the list holds (P, c1) and (P, c2); with
            // no children it is empty.
            return new KeyZuordnungCollection(kinder.Select(kind => new KeyZuordnung(typ) { LinkerWert = parent.Id, RechterWert = kind.Id }));
        }

        /// <summary>
        /// As BusinessFunktionen assigns the checked children to a parent: the parent's assignments of that type are replaced.
        /// </summary>
        private static void Zuordnen(KeyMatrix typ, KeyCompound parent, params KeyCompound[] kinder)
        {
            // Deleting first is what makes a second Zuordnen replace the earlier one rather than
            // add to it. Without it, the reassignment test would still find A1 under its site.
            Assert.True(DatenbankKeyZuordnung.LoescheZuordnungEinesSatzesEinesTyps(parent.Id, typ));
            // Both calls are asserted, so a failed delete or write stops the test here and not at
            // a later query.
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnungenListe(Zuordnungen(typ, parent, kinder)));
        }

        /// <summary>
        /// Reduces records to their sorted Barcode values, so that comparisons do not depend on the
        /// order in which the store returns records.
        /// </summary>
        private static string[] Namen(System.Collections.Generic.IEnumerable<KeyCompound> liste)
        {
            return liste.Select(satz => satz.Barcode).OrderBy(b => b).ToArray();
        }

        [Fact]
        public void Zuordnung_IsWrittenOnceFoundByItsPairOrEitherValueAndDeletedByPairOrId()
        {
            string name = Unique();
            var zuordnung = new KeyZuordnung(KeyMatrix.ObjektAnlage) { LinkerWert = "A" + name, RechterWert = "O" + name };

            // BusinessZuordnungen.AddZuordnungToDatabase writes only when the pair is not stored yet.
            Assert.Empty(DatenbankKeyZuordnung.AlleZuordnungenMit(zuordnung));
            // The write fills zuordnung.Id; the next line reads the record back by that Id.
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(zuordnung, false));
            Assert.Equal("O" + name, DatenbankKeyZuordnung.LeseZuordnung(zuordnung.Id).RechterWert);
            // The pair is found whatever its type.
            var andererTyp = new KeyZuordnung(KeyMatrix.TuerObjekt) { LinkerWert = "A" + name, RechterWert = "O" + name };
            // Single() also shows that the pair is stored only once.
            Assert.Equal(zuordnung.Id, DatenbankKeyZuordnung.AlleZuordnungenMit(andererTyp).Single().Id);
            Assert.Contains(zuordnung.Id, DatenbankKeyZuordnung.ListeAllerZuordnungen().Select(z => z.Id));
            var zweite = new KeyZuordnung(KeyMatrix.ObjektAnlage) { LinkerWert = "B" + name, RechterWert = "A" + name };
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(zweite, true));
            // This lookup matches a value on either side: "A"+name is the left value of the first
            // assignment and the right value of the second, giving 2.
            Assert.Equal(2, DatenbankKeyZuordnung.AlleZuordnungenMit("A" + name).Count);
            // A parent lookup matches only the left value, so the second assignment, with "A"+name
            // on the right, is not returned.
            Assert.Equal(zuordnung.Id, DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.ObjektAnlage, "A" + name).Single().Id);

            // The record passed in has no type and no Id, so the stored assignment is matched by
            // its two values alone.
            Assert.True(DatenbankKeyZuordnung.LoescheZuordnung(new KeyZuordnung { LinkerWert = "A" + name, RechterWert = "O" + name }));
            Assert.Null(DatenbankKeyZuordnung.LeseZuordnung(zuordnung.Id));
            Assert.True(DatenbankKeyZuordnung.LoescheZuordnung(zweite.Id));
            Assert.Empty(DatenbankKeyZuordnung.AlleZuordnungenMit(name));
        }

        [Fact]
        public void Hierarchie_ChildrenOfEachLevelAreFoundThroughTheAssignments()
        {
            string name = Unique();
            var liegenschaft = new KeyLiegenschaft { Bezeichnung = "L" + name, Kurzbezeichnung = "L" };
            var anlagen = Enumerable.Range(1, 3).Select(i => new KeyAnlage { Bezeichnung = "A" + i + name, Barcode = "A" + i }).ToArray();
            var objekte = Enumerable.Range(1, 3).Select(i => new KeyObjekt { Bezeichnung = "O" + i + name, Kurzbezeichnung = "O", Barcode = "O" + i }).ToArray();
            var tueren = Enumerable.Range(1, 2).Select(i => new KeyTuer { Bezeichnung = "T" + i + name, Kurzbezeichnung = "T", Barcode = "T" + i }).ToArray();
            Assert.True(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(liegenschaft, false));
            Assert.All(anlagen, a => Assert.True(DatenbankKeyAnlage.SchreibeAnlage(a, false)));
            Assert.All(objekte, o => Assert.True(DatenbankKeyObjekt.SchreibeObjekt(o, false)));
            Assert.All(tueren, t => Assert.True(DatenbankKeyTuer.SchreibeTuer(t, false)));
            Zuordnen(KeyMatrix.AnlageLiegenschaft, liegenschaft, anlagen[0], anlagen[1]);
            for (int i = 0; i < 3; i++)
            {
                Zuordnen(KeyMatrix.ObjektAnlage, anlagen[i], objekte[i]);
            }
            // O1 gets T1, O3 gets T2 and O2 gets no door, so the door queries below must follow
            // the path through the objects.
            Zuordnen(KeyMatrix.TuerObjekt, objekte[0], tueren[0]);
            Zuordnen(KeyMatrix.TuerObjekt, objekte[2], tueren[1]);

            Assert.Equal(new[] { "A1", "A2" }, Namen(DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(liegenschaft)));
            // The Zuordnungen variant returns candidate plants with IsChecked marking those
            // assigned to the site. The next line shows that A3 is listed but unchecked.
            Assert.Equal(new[] { "A1", "A2" }, Namen(DatenbankKeyAnlage.ZuordnungenAnlagenEinerLiegenschaft(liegenschaft).Where(a => a.IsChecked)));
            Assert.Contains(DatenbankKeyAnlage.ZuordnungenAnlagenEinerLiegenschaft(liegenschaft), a => a.Id == anlagen[2].Id && !a.IsChecked);
            Assert.Equal(new[] { "O1" }, Namen(DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlagen[0])));
            Assert.Equal(new[] { "O1" }, Namen(DatenbankKeyObjekt.ZuordnungenObjekteEinerAnlage(anlagen[0]).Where(o => o.IsChecked)));
            // Objects of a site are reached through its plants: A1 holds O1 and A2 holds O2. O3
            // hangs under A3, which is not assigned to the site.
            Assert.Equal(new[] { "O1", "O2" }, Namen(DatenbankKeyObjekt.AlleObjekteEinerLiegenschaft(liegenschaft)));
            // Plant-to-door pairs are derived through the objects: A1→O1→T1 and A3→O3→T2. The
            // filter keeps only this test's doors, because the store also holds records from other
            // tests.
            var tuerenAnlagen = DatenbankKeyMigrationTuer.TuerenAllerAnlagen().Where(z => tueren.Any(t => t.Id == z.RechterWert));
            Assert.Equal(new[] { anlagen[0].Id + ">" + tueren[0].Id, anlagen[2].Id + ">" + tueren[1].Id }.OrderBy(s => s), tuerenAnlagen.Select(z => z.LinkerWert + ">" + z.RechterWert).OrderBy(s => s));
            // The derived pairs carry the TuerenAnlage type, although no assignment of that type
            // was ever written.
            Assert.All(tuerenAnlagen, z => Assert.Equal((int)KeyMatrix.TuerenAnlage, z.Zuordnung));
            Assert.Equal(new[] { "T2" }, Namen(DatenbankKeyTuer.AlleTuerenEinerAnlage(anlagen[2])));
            // The site reaches only T1: T2 belongs to A3, which is not under the site.
            Assert.Equal(new[] { "T1" }, Namen(DatenbankKeyTuer.AlleTuerenEinerLiegenschaft(liegenschaft)));
        }

        [Fact]
        public void Hierarchie_ReassigningOrDeletingAnAnlageChangesWhatItsLiegenschaftHolds()
        {
            string name = Unique();
            var liegenschaft = new KeyLiegenschaft { Bezeichnung = "L" + name, Kurzbezeichnung = "L" };
            var anlagen = Enumerable.Range(1, 3).Select(i => new KeyAnlage { Bezeichnung = "A" + i + name, Barcode = "A" + i }).ToArray();
            var objekte = Enumerable.Range(1, 3).Select(i => new KeyObjekt { Bezeichnung = "O" + i + name, Kurzbezeichnung = "O", Barcode = "O" + i }).ToArray();
            Assert.True(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(liegenschaft, false));
            Assert.All(anlagen, a => Assert.True(DatenbankKeyAnlage.SchreibeAnlage(a, false)));
            Assert.All(objekte, o => Assert.True(DatenbankKeyObjekt.SchreibeObjekt(o, false)));
            for (int i = 0; i < 3; i++)
            {
                Zuordnen(KeyMatrix.ObjektAnlage, anlagen[i], objekte[i]);
            }
            Zuordnen(KeyMatrix.AnlageLiegenschaft, liegenschaft, anlagen[0], anlagen[1]);

            // Reassigning replaces the earlier set, so A1 drops out of the site and A3 joins it.
            Zuordnen(KeyMatrix.AnlageLiegenschaft, liegenschaft, anlagen[1], anlagen[2]);
            Assert.Equal(new[] { "A2", "A3" }, Namen(DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(liegenschaft)));
            // The site's objects follow its plants without any object assignment being changed.
            Assert.Equal(new[] { "O2", "O3" }, Namen(DatenbankKeyObjekt.AlleObjekteEinerLiegenschaft(liegenschaft)));

            Assert.True(DatenbankKeyAnlage.LoescheAnlage(anlagen[1].Id));
            Assert.Null(DatenbankKeyAnlage.LeseAnlage(anlagen[1].Id));
            Assert.Equal(new[] { "A3" }, Namen(DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(liegenschaft)));
            Assert.Equal(new[] { "O3" }, Namen(DatenbankKeyObjekt.AlleObjekteEinerLiegenschaft(liegenschaft)));
            // Deleting a plant also removes the assignments in which it is the parent.
            Assert.Empty(DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.ObjektAnlage, anlagen[1].Id));
            // The object that hung under the deleted plant is kept; only the link to it is
            // removed.
            Assert.NotNull(DatenbankKeyObjekt.LeseObjekt(objekte[1].Id));

            Assert.True(DatenbankKeyLiegenschaft.LoescheLiegenschaft(liegenschaft.Id));
            // Deleting the site removes its plant assignments. A3 still holds O3, so only the
            // deleted record's own links are removed.
            Assert.Empty(DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.AnlageLiegenschaft, liegenschaft.Id));
            Assert.Equal(new[] { "O3" }, Namen(DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlagen[2])));
        }

        [Fact]
        public void Fehler_NullArgumentsAndInvalidRecordsAreRefusedAndAStoreErrorIsLeftInLastError()
        {
            string name = Unique();
            // Null or empty input makes writes and deletes return false and reads return null
            // rather than throw.
            Assert.False(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(null, false));
            Assert.False(DatenbankKeyObjekt.LoescheObjekt(null));
            Assert.False(DatenbankKeyAnlage.LoescheAnlage(null));
            Assert.Null(DatenbankKeyLiegenschaft.LeseLiegenschaft(""));
            Assert.Null(DatenbankKeyZuordnung.LeseZuordnung(null));
            Assert.Null(DatenbankKeyAnlage.AlleAnlagenMit(null));
            Assert.Null(DatenbankKeyObjekt.AlleObjekteEinerLiegenschaft(null));
            Assert.Null(DatenbankKeyObjekt.AlleObjekteEinerAnlage(null));
            Assert.Null(DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(null));
            // An empty parent Id gives null, not an empty list.
            Assert.Null(DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.ObjektAnlage, ""));
            Assert.False(DatenbankKeyZuordnung.SchreibeZuordnungenListe(null));
            // An empty search term passes the null check but the store answers it with null.
            Assert.Null(DatenbankKeyLiegenschaft.AlleLiegenschaftenMit(""));

            // Invalid records are not written: an object without short name, an assignment without child.
            var ohneKurz = new KeyObjekt { Bezeichnung = "O" + name };
            Assert.False(DatenbankKeyObjekt.SchreibeObjekt(ohneKurz, false));
            Assert.False(DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(KeyMatrix.ObjektAnlage) { LinkerWert = "A" + name }, false));
            // The Id stays null, which shows that the refused object was never stored.
            Assert.Null(ohneKurz.Id);
            Assert.Empty(DatenbankKeyZuordnung.AlleZuordnungenMit("A" + name));
            // One that got into the store some other way (import, older version) is not handed out.
            new MongoKeyObjekt().SchreibeKeyObjekt(ohneKurz, false);
            Assert.NotNull(ohneKurz.Id);
            // Reading filters the invalid record out, even though it exists in the store.
            Assert.Null(DatenbankKeyObjekt.LeseObjekt(ohneKurz.Id));

            // A write the store refuses returns false, with the error in LastError.
            var liegenschaft = new KeyLiegenschaft { Bezeichnung = "L" + name, Kurzbezeichnung = "L" };
            Assert.True(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(liegenschaft, false));
            // The first write gave the record its Id, so writing it again with true makes the
            // store report a duplicate key.
            Assert.False(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(liegenschaft, true));
            // The store's code and message are carried into LastError.
            Assert.Equal(1025, DatenbankKeyLiegenschaft.LastError.FehlerCode);
            Assert.Contains("duplicate key", DatenbankKeyLiegenschaft.LastError.FehlerText);
            Assert.Single(DatenbankKeyLiegenschaft.AlleLiegenschaftenMit("L" + name));
            // A successful call resets the code to 0, so LastError describes only the most recent
            // call.
            Assert.Equal(0, DatenbankKeyLiegenschaft.LastError.FehlerCode);
        }
    }
}
