/*
 * Tests locking systems, doors, cylinders, keys and key groups in the Datenbank layer, one
 * scenario per test. Each test builds its records with the helpers and links them with Zuordnen,
 * parent on the left and child on the right. It then checks the lookups that walk these links up
 * and down, the per-system locking plan, the lendable flag and its history, deletion blocked by
 * open loans, the record cap of the free edition, and refusals of bad input. History entries are
 * compared as sorted arrays of types.
 */
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Locking systems, doors, cylinders, keys and key groups as the business layer writes, reads,
    /// links, locks and deletes them, and the lookups that follow their assignments.
    /// </summary>
    [Collection("Datenbank")]
    public class DatenbankSchliessanlageTests
    {
        public DatenbankSchliessanlageTests(DatenbankStandIn standIn)
        {
        }

        /// <summary>
        /// Stores an assignment as BusinessZuordnungen does: the parent on the left, the child on the right.
        /// </summary>
        private static void Zuordnen(KeyMatrix matrix, KeyCompound eltern, KeyCompound kind, KeyCompound superior = null)
        {
            // Superior, when given, names the locking system a Schliessplan cell belongs to;
            // without it the assignment belongs to no system.
            var zuordnung = new KeyZuordnung(matrix) { LinkerWert = eltern.Id, RechterWert = kind.Id, Superior = superior?.Id };
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(zuordnung, true));
        }

        private static KeySchluessel NeuerSchluessel(string name)
        {
            // Every key made here starts with a stock of 2; the error test builds its own key with
            // a stock of 0.
            var schluessel = new KeySchluessel { Bezeichnung = name, Bestand = 2 };
            Assert.True(DatenbankKeySchluessel.SchreibeSchluessel(schluessel, true));
            return schluessel;
        }

        private static KeyZylinder NeuerZylinder(string name)
        {
            var zylinder = new KeyZylinder { Bezeichnung = name };
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(zylinder, true));
            return zylinder;
        }

        private static KeyTuer NeueTuer(string name)
        {
            // A door needs its Kurzbezeichnung: the error test shows that a door with only a
            // Bezeichnung is refused.
            var tuer = new KeyTuer { Bezeichnung = name, Kurzbezeichnung = "T" };
            Assert.True(DatenbankKeyTuer.SchreibeTuer(tuer, true));
            return tuer;
        }

        /// <summary>
        /// The types of the history entries of a record, sorted by type, as entries written in the
        /// same millisecond have no order.
        /// </summary>
        private static KeyEintragstyp[] Historie(KeyCompound satz)
        {
            return DatenbankKeyHistorie.AlleHistorienMit(satz.Id).Select(h => h.Typ).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void Lookups_FollowTheAssignmentsFromPropertyDownToTheKeysOfACylinder()
        {
            string name = Unique();
            // The property, Anlage and Objekt exist only as ids. Every lookup below reaches the
            // stored door, cylinder and keys through assignments alone.
            var liegenschaft = new KeyLiegenschaft { Id = Unique() };
            var anlage = new KeyAnlage { Id = Unique() };
            var objekt = new KeyObjekt { Id = Unique() };
            var tuer = NeueTuer("Tuer " + name);
            var zylinder = NeuerZylinder("Zylinder " + name);
            var schluessel = NeuerSchluessel("Schluessel " + name);
            var objektSchluessel = NeuerSchluessel("Objektschluessel " + name);
            var schliessanlage = new KeySchliessanlage { Bezeichnung = "Anlage " + name };
            Assert.True(DatenbankKeySchliessanlage.SchreibeSchliessanlage(schliessanlage, true));
            // The chain runs Liegenschaft, Anlage, Objekt, door, cylinder, key, each link with the
            // parent on the left. The last link is a Schliessplan cell of the locking system.
            Zuordnen(KeyMatrix.AnlageLiegenschaft, liegenschaft, anlage);
            Zuordnen(KeyMatrix.ObjektAnlage, anlage, objekt);
            Zuordnen(KeyMatrix.TuerObjekt, objekt, tuer);
            Zuordnen(KeyMatrix.ZylinderTuer, tuer, zylinder);
            Zuordnen(KeyMatrix.Schliessplan, zylinder, schluessel, schliessanlage);
            Zuordnen(KeyMatrix.SchluesselObjekt, objekt, objektSchluessel);
            // Reached through the door's cylinder as well, the key is still listed once for the object.
            Zuordnen(KeyMatrix.SchluesselObjekt, objekt, schluessel);
            Zuordnen(KeyMatrix.SchliessanlageObjekt, objekt, schliessanlage);
            Zuordnen(KeyMatrix.SchluesselSchliessanlage, schliessanlage, schluessel);
            Zuordnen(KeyMatrix.ZylinderSchliessanlage, schliessanlage, zylinder);

            // Each door, cylinder and key lookup from a higher level walks down this chain, so the
            // property reaches the door over three links.
            Assert.Equal(new[] { tuer.Id }, DatenbankKeyTuer.AlleTuerenEinesObjekts(objekt).Select(t => t.Id));
            Assert.Equal(new[] { tuer.Id }, DatenbankKeyTuer.AlleTuerenEinerAnlage(anlage).Select(t => t.Id));
            Assert.Equal(new[] { tuer.Id }, DatenbankKeyTuer.AlleTuerenEinerLiegenschaft(liegenschaft).Select(t => t.Id));
            Assert.Equal(new[] { zylinder.Id }, DatenbankKeyZylinder.AlleZylinderEinerTuer(tuer).Select(z => z.Id));
            Assert.Equal(new[] { zylinder.Id }, DatenbankKeyZylinder.AlleZylinderEinesObjekts(objekt).Select(z => z.Id));
            Assert.Equal(new[] { zylinder.Id }, DatenbankKeyZylinder.AlleZylinderEinerAnlage(anlage).Select(z => z.Id));
            Assert.Equal(new[] { zylinder.Id }, DatenbankKeyZylinder.AlleZylinderEinerLiegenschaft(liegenschaft).Select(z => z.Id));
            Assert.Equal(new[] { zylinder.Id }, DatenbankKeyZylinder.AlleZylinderEinerSchliessanlage(schliessanlage).Select(z => z.Id));
            // Lookups also go upward: from the key to its cylinder through the Schliessplan cell.
            Assert.Equal(new[] { zylinder.Id }, DatenbankKeyZylinder.AlleZylinderEinesSchluessel(schluessel).Select(z => z.Id));
            Assert.Equal(new[] { schluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinesZylinders(zylinder).Select(s => s.Id));
            Assert.Equal(new[] { schluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinerTuer(tuer).Select(s => s.Id));
            // The object's keys are the key reached through its door and cylinder and the directly
            // assigned key, each listed once, with the first of these expected first.
            Assert.Equal(new[] { schluessel.Id, objektSchluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinesObjekt(objekt).Select(s => s.Id));
            Assert.Equal(new[] { schluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinerAnlage(anlage).Select(s => s.Id));
            Assert.Equal(new[] { schluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinerLiegenschaft(liegenschaft).Select(s => s.Id));
            Assert.Equal(new[] { schluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(schliessanlage).Select(s => s.Id));
            Assert.Equal(new[] { schliessanlage.Id }, DatenbankKeySchliessanlage.AlleSchliessanlagenEinesObjekts(objekt).Select(s => s.Id));
            Assert.Equal(new[] { schliessanlage.Id }, DatenbankKeySchliessanlage.AlleSchliessanlagenEinerAnlage(anlage).Select(s => s.Id));
            // Only the Schliessplan cell carries this system as Superior, so the plan has one
            // entry: cylinder left, key right.
            var plan = DatenbankKeySchliessanlage.ZuordnungenEinerSchliessanlage(schliessanlage).Single();
            Assert.Equal(new[] { zylinder.Id, schluessel.Id }, new[] { plan.LinkerWert, plan.RechterWert });
            // The migration queries derive Anlage-level key and cylinder assignments from the
            // chain, with the Anlage on the left. Contains is used because the lists also hold
            // other tests' data.
            Assert.Contains(DatenbankKeyMigrationSchluessel.SchluesselAllerAnlagen(), z => z.Zuordnung == (int)KeyMatrix.SchluesselAnlage
                && z.LinkerWert == anlage.Id && z.RechterWert == schluessel.Id);
            Assert.Contains(DatenbankKeyMigrationZylinder.ZylinderAllerAnlagen(), z => z.Zuordnung == (int)KeyMatrix.ZylinderAnlage
                && z.LinkerWert == anlage.Id && z.RechterWert == zylinder.Id);
            Assert.Equal(0, DatenbankKeySchluessel.LastError.FehlerCode);
            Assert.Equal(0, DatenbankKeyZylinder.LastError.FehlerCode);
        }

        [Fact]
        public void Schliessplan_SavingReplacesOnlyThatSystemsPlanAndReadsBackAsSaved()
        {
            string name = Unique();
            var schliessanlage = new KeySchliessanlage { Id = Unique() };
            var andere = new KeySchliessanlage { Id = Unique() };
            var zylinder = NeuerZylinder("Zylinder " + name);
            var schluessel = NeuerSchluessel("Schluessel " + name);
            var zweiter = NeuerSchluessel("Zweiter " + name);
            // The same cylinder–key cell is stored for two systems, and saving touches only the
            // first system's cells.
            Zuordnen(KeyMatrix.Schliessplan, zylinder, schluessel, schliessanlage);
            Zuordnen(KeyMatrix.Schliessplan, zylinder, schluessel, andere);
            // This SchluesselSchliessanlage link is not part of the plan and survives the save.
            Zuordnen(KeyMatrix.SchluesselSchliessanlage, schliessanlage, schluessel);

            // As FunktionenSchliessanlage saves the checked cells of FrmSchliessplan.
            var plan = new KeyZuordnungCollection();
            // SchluesselZylinderZuordnen builds the cell for key zweiter and the cylinder. The
            // test sets Superior itself before adding the cell to the plan.
            var eintrag = new BusinessZuordnungen().SchluesselZylinderZuordnen(zweiter, zylinder);
            eintrag.Superior = schliessanlage.Id;
            plan.Add(eintrag);
            // Saving is delete-then-write: the system's old cells go first, then the new list is
            // written in one call.
            Assert.True(DatenbankKeyZuordnung.LoescheKeyZuordnungenEinerSchliessanlage(schliessanlage));
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnungenListe(plan));
            Assert.Equal(0, DatenbankKeyZuordnung.LastError.FehlerCode);

            var gespeichert = DatenbankKeySchliessanlage.ZuordnungenEinerSchliessanlage(schliessanlage).Single();
            Assert.Equal(new[] { zylinder.Id, zweiter.Id }, new[] { gespeichert.LinkerWert, gespeichert.RechterWert });
            // The other system still has its own cell with the first key.
            Assert.Equal(schluessel.Id, DatenbankKeySchliessanlage.ZuordnungenEinerSchliessanlage(andere).Single().RechterWert);
            // The system's key list comes from the SchluesselSchliessanlage link, so it still
            // shows the first key, not zweiter.
            Assert.Equal(new[] { schluessel.Id }, DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(schliessanlage).Select(s => s.Id));
        }

        [Fact]
        public void SperrenFreigeben_StoresTheLendableFlagAndWritesAChangeEntryEachTime()
        {
            string name = Unique();
            var schluessel = NeuerSchluessel("Schluessel " + name);
            var zylinder = NeuerZylinder("Zylinder " + name);

            // Each call stores the Ausleihbar flag and returns true.
            Assert.True(DatenbankKeySchluessel.SchluesselSperrenFreigeben(schluessel, false));
            Assert.False(DatenbankKeySchluessel.LeseSchluessel(schluessel.Id).Ausleihbar);
            Assert.True(DatenbankKeySchluessel.SchluesselSperrenFreigeben(schluessel, true));
            Assert.True(DatenbankKeySchluessel.LeseSchluessel(schluessel.Id).Ausleihbar);
            Assert.True(DatenbankKeyZylinder.ZylinderSperrenFreigeben(zylinder, true));
            Assert.True(DatenbankKeyZylinder.LeseZylinder(zylinder.Id).Ausleihbar);
            // The cylinder was stored without setting Ausleihbar, and its first change reads
            // False>True, so it starts as not lendable.
            Assert.True(DatenbankKeyZylinder.ZylinderSperrenFreigeben(zylinder, false));
            Assert.False(DatenbankKeyZylinder.LeseZylinder(zylinder.Id).Ausleihbar);

            // Every call writes one change entry, so each record ends with two.
            Assert.Equal(new[] { KeyEintragstyp.EintragstypVeraenderung, KeyEintragstyp.EintragstypVeraenderung }, Historie(schluessel));
            Assert.Equal(new[] { KeyEintragstyp.EintragstypVeraenderung, KeyEintragstyp.EintragstypVeraenderung }, Historie(zylinder));
            // Before and After hold the flag as strings, so each entry reads as old>new.
            var wechsel = DatenbankKeyHistorie.AlleHistorienMit(zylinder.Id)
                .Select(h => h.Before["HistorieFeldAusleihbar"].AsString + ">" + h.After["HistorieFeldAusleihbar"].AsString);
            Assert.Equal(new[] { "False>True", "True>False" }, wechsel.OrderBy(w => w));
            Assert.All(DatenbankKeyHistorie.AlleHistorienMit(zylinder.Id), h => Assert.True(h.SetAfter.Contains("Laenge1")));
            // An unstored cylinder and a null key are refused.
            Assert.False(DatenbankKeyZylinder.ZylinderSperrenFreigeben(new KeyZylinder(Unique()), true));
            Assert.False(DatenbankKeySchluessel.SchluesselSperrenFreigeben(null, true));
        }

        [Fact]
        public void Loeschen_ALentKeyOrCylinderStaysAndIsDeletedWithItsAssignmentsOnceReturned()
        {
            string name = Unique();
            var schluessel = NeuerSchluessel("Schluessel " + name);
            var zylinder = NeuerZylinder("Zylinder " + name);
            // This cylinder–key cell belongs to no system.
            Zuordnen(KeyMatrix.Schliessplan, zylinder, schluessel);
            var entleihen = new[] { new KeyEntleihe(AusleihTyp.Schluessel) { AusgeliehenerArtikel = schluessel.Id },
                new KeyEntleihe(AusleihTyp.Zylinder) { AusgeliehenerArtikel = zylinder.Id } };
            foreach (var entleihe in entleihen)
            {
                // AusgeliehenAn is only a text, not a stored person, and the loans are written
                // with journal type None.
                entleihe.AusgeliehenAn = "Person " + name;
                entleihe.AusleihDatum = DateTime.Today;
                entleihe.RueckgabeDatum = DateTime.Today.AddDays(7);
                entleihe.Anzahl = 1;
                Assert.True(DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, true, KeyJournalTyp.None));
            }

            // While either item has an open loan, deletion is refused and leaves the record and
            // its assignment in place.
            Assert.False(DatenbankKeySchluessel.LoescheSchluessel(schluessel.Id));
            Assert.False(DatenbankKeyZylinder.LoescheZylinder(zylinder.Id));
            Assert.NotNull(DatenbankKeySchluessel.LeseSchluessel(schluessel.Id));
            Assert.NotNull(DatenbankKeyZylinder.LeseZylinder(zylinder.Id));
            Assert.Single(DatenbankKeyZuordnung.AlleZuordnungenMit(zylinder.Id));

            foreach (var entleihe in entleihen)
            {
                // Deleting the loans is what allows the items to be deleted.
                Assert.True(DatenbankKeyEntleihe.LoescheEntleihe(entleihe.Id));
            }
            Assert.True(DatenbankKeySchluessel.LoescheSchluessel(schluessel.Id));
            // The key's history ends up holding only the deletion entry written here, so neither
            // SchreibeSchluessel nor LoescheSchluessel added an entry of their own.
            Assert.True(DatenbankHistorieHelper.ErstelleHistorie(schluessel, null, KeyEintragstyp.EintragstypLoeschung));
            Assert.True(DatenbankKeyZylinder.LoescheZylinder(zylinder.Id));
            Assert.Null(DatenbankKeySchluessel.LeseSchluessel(schluessel.Id));
            Assert.Null(DatenbankKeyZylinder.LeseZylinder(zylinder.Id));
            // Deleting the cylinder also removes its Schliessplan cell.
            Assert.Empty(DatenbankKeyZuordnung.AlleZuordnungenMit(zylinder.Id));
            Assert.Equal(new[] { KeyEintragstyp.EintragstypLoeschung }, Historie(schluessel));
        }

        [Fact]
        public void FreeEdition_ListsOfKeysAndCylindersStopAtFifteenWhileCountsGoOn()
        {
            string name = Unique();
            // There are 16 keys and 16 cylinders, one more than the cap of 15, all sharing the
            // name prefix.
            var schluessel = Enumerable.Range(0, 16).Select(i => NeuerSchluessel(name + " " + i)).ToList();
            var zylinder = Enumerable.Range(0, 16).Select(i => NeuerZylinder(name + " " + i)).ToList();

            // Name searches and full lists stop at 15, while the counts include every record.
            Assert.Equal(15, DatenbankKeySchluessel.AlleSchluesselMit(name).Count);
            Assert.Equal(15, DatenbankKeyZylinder.AlleZylinderMit(name).Count);
            Assert.Equal(15, DatenbankKeySchluessel.ListeAllerSchluessel().Count);
            Assert.Equal(15, DatenbankKeyZylinder.ListeAllerZylinder().Count);
            Assert.True(DatenbankKeySchluessel.CountAllSchluessel() >= 16);
            Assert.True(DatenbankKeyZylinder.CountAllZylinder() >= 16);
            // The lookups over assignments read each record by its id and are not cut.
            foreach (var s in schluessel)
            {
                // All 16 keys are put on the first cylinder.
                Zuordnen(KeyMatrix.Schliessplan, zylinder[0], s);
            }
            Assert.Equal(16, DatenbankKeySchluessel.AlleSchluesselEinesZylinders(zylinder[0]).Count);
            // The selection list for the cylinder is cut at 15 like the full key list.
            Assert.Equal(15, DatenbankKeySchluessel.ZuordnungenSchluesselEinesZylinders(zylinder[0]).Count);

            schluessel.ForEach(s => Assert.True(DatenbankKeySchluessel.LoescheSchluessel(s.Id)));
            zylinder.ForEach(z => Assert.True(DatenbankKeyZylinder.LoescheZylinder(z.Id)));
            Assert.Empty(DatenbankKeySchluessel.AlleSchluesselMit(name));
        }

        [Fact]
        public void Fehler_NullInvalidUnknownAndDuplicateRecordsAreRefusedOrReported()
        {
            string name = Unique();
            long anlagen = DatenbankKeySchliessanlage.CountAllSchliessanlage();
            long schluesselAnzahl = DatenbankKeySchluessel.CountAllSchluessel();

            // A system, key or key group without a name, a null cylinder, and a door without
            // Kurzbezeichnung are all refused. The counts show that none of them was written.
            Assert.False(DatenbankKeySchliessanlage.SchreibeSchliessanlage(new KeySchliessanlage(), true));
            Assert.False(DatenbankKeySchluessel.SchreibeSchluessel(new KeySchluessel(), true));
            Assert.False(DatenbankKeyZylinder.SchreibeZylinder(null, true));
            Assert.False(DatenbankKeyTuer.SchreibeTuer(new KeyTuer { Bezeichnung = name }, true));
            Assert.False(DatenbankKeySchluesselgruppe.SchreibeSchluesselgruppe(new KeySchluesselgruppe(), true));
            Assert.Equal(anlagen, DatenbankKeySchliessanlage.CountAllSchliessanlage());
            Assert.Equal(schluesselAnzahl, DatenbankKeySchluessel.CountAllSchluessel());

            Assert.Null(DatenbankKeySchliessanlage.LeseSchliessanlage(Unique()));
            // An empty id reads as null, just like an unknown one.
            Assert.Null(DatenbankKeyZylinder.LeseZylinder(""));
            Assert.Null(DatenbankKeyTuer.LeseTuer(Unique()));
            Assert.False(DatenbankKeySchluessel.LoescheSchluessel(null));
            // Null arguments to the list lookups give null lists.
            Assert.Null(DatenbankKeySchluessel.AlleSchluesselMit(null));
            Assert.Null(DatenbankKeySchluessel.AlleSchluesselEinerTuer(null));
            Assert.Null(DatenbankKeyZylinder.AlleZylinderEinerLiegenschaft(null));
            Assert.Null(DatenbankKeySchliessanlage.AlleSchliessanlagenEinerAnlage(null));
            // HasBestand is false for null and for a stored key with Bestand 0. Such a key raises
            // CountAllSchluesselNullBestand by one.
            Assert.False(DatenbankKeySchluessel.HasBestand(null));
            var leer = new KeySchluessel { Bezeichnung = name, Bestand = 0 };
            long ohneBestand = DatenbankKeySchluessel.CountAllSchluesselNullBestand();
            Assert.True(DatenbankKeySchluessel.SchreibeSchluessel(leer, true));
            Assert.False(DatenbankKeySchluessel.HasBestand(leer));
            Assert.Equal(ohneBestand + 1, DatenbankKeySchluessel.CountAllSchluesselNullBestand());

            // A second insert of a record that already has its id is refused by the database.
            var anlage = new KeySchliessanlage { Bezeichnung = name };
            Assert.True(DatenbankKeySchliessanlage.SchreibeSchliessanlage(anlage, true));
            Assert.Equal(0, DatenbankKeySchliessanlage.LastError.FehlerCode);
            Assert.False(DatenbankKeySchliessanlage.SchreibeSchliessanlage(anlage, true));
            // The refused second insert leaves FehlerCode 1025, where the first insert left 0, and
            // the count rises by one only.
            Assert.Equal(1025, DatenbankKeySchliessanlage.LastError.FehlerCode);
            Assert.Equal(anlagen + 1, DatenbankKeySchliessanlage.CountAllSchliessanlage());
            Assert.True(DatenbankKeySchliessanlage.LoescheSchliessanlage(anlage.Id));
            Assert.True(DatenbankKeySchluessel.LoescheSchluessel(leer.Id));
        }
    }
}
