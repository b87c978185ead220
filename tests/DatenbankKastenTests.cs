/*
 * Tests key cabinets, site plans and the stored cabinet layouts. Cabinets and plans are written,
 * linked to an Objekt through KeyZuordnung records, and found from the Objekt, from its Anlage or
 * from a key. They are then deleted together with their assignments. The layout test works on the
 * LiteDB file named by PathAndFiles.ConfigSchluesselkastenDefFile and its log, both wrapped in
 * DateiSicherung, and requires the folder to list the same files afterwards. The last test feeds
 * empty, invalid and unknown input and checks that counts stay unchanged and no error code is
 * left.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Shares the Datenbank collection fixture, so these tests never run in parallel with the other
    /// database test classes.
    /// </summary>
    [Collection("Datenbank")]
    public class DatenbankKastenTests
    {
        public DatenbankKastenTests(DatenbankStandIn standIn)
        {
        }

        private static KeySchluesselkasten NeuerKasten()
        {
            var kasten = new KeySchluesselkasten { Bezeichnung = "Kasten " + Unique() };
            Assert.True(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(kasten, false));
            return kasten;
        }

        /// <summary>
        /// Stores one assignment of the given matrix type. Which id goes left differs per type: the
        /// Objekt is on the left for SchluesselkastenObjekt and LageplanObjekt, and the cabinet is
        /// on the left for SchluesselSchluesselkasten.
        /// </summary>
        private static void Zuordnen(KeyMatrix typ, string links, string rechts)
        {
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(typ) { LinkerWert = links, RechterWert = rechts }, false));
        }

        /// <summary>
        /// An Anlage with one Objekt, as the program links them (ObjektAnlage: Anlage left, Objekt right).
        /// </summary>
        private static (KeyAnlage, KeyObjekt) AnlageMitObjekt()
        {
            var anlage = new KeyAnlage { Bezeichnung = "Anlage " + Unique() };
            var objekt = new KeyObjekt { Bezeichnung = "Objekt " + Unique(), Kurzbezeichnung = "O" };
            Assert.True(DatenbankKeyAnlage.SchreibeAnlage(anlage, false));
            Assert.True(DatenbankKeyObjekt.SchreibeObjekt(objekt, false));
            Zuordnen(KeyMatrix.ObjektAnlage, anlage.Id, objekt.Id);
            return (anlage, objekt);
        }

        [Fact]
        public void Schluesselkasten_OfAnObjektItsAnlageAndAKeyAreFoundThroughTheAssignments()
        {
            var (anlage, objekt) = AnlageMitObjekt();
            var kasten = NeuerKasten();
            var fremd = NeuerKasten();
            // The key exists only as an id. The key lookup below is given a KeySchluessel carrying
            // just this id and finds the cabinet through the assignment alone.
            string schluessel = Unique();
            Zuordnen(KeyMatrix.SchluesselkastenObjekt, objekt.Id, kasten.Id);
            Zuordnen(KeyMatrix.SchluesselSchluesselkasten, kasten.Id, schluessel);

            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesObjekts(objekt).Single().Id);
            // The Anlage lookup goes Anlage to Objekt through the ObjektAnlage link, then Objekt
            // to cabinet.
            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenEinerAnlage(anlage).Single().Id);
            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesSchluessel(new KeySchluessel { Id = schluessel }).Single().Id);
            // The selection list also holds cabinets not assigned to the Objekt, with IsChecked
            // false, so the unassigned cabinet appears unchecked.
            var auswahl = DatenbankKeySchluesselkasten.ZuordnungenSchluesselkastenEinesObjekts(objekt);
            Assert.True(auswahl.Single(k => k.Id == kasten.Id).IsChecked);
            Assert.False(auswahl.Single(k => k.Id == fremd.Id).IsChecked);

            // Deleting the cabinet removes its assignments with it.
            Assert.True(DatenbankKeySchluesselkasten.LoescheSchluesselkasten(kasten.Id));
            Assert.True(DatenbankKeySchluesselkasten.LoescheSchluesselkasten(fremd.Id));
            Assert.Empty(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesObjekts(objekt));
            Assert.Empty(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinerAnlage(anlage));
            Assert.Empty(DatenbankKeyZuordnung.AlleZuordnungenMit(kasten.Id));
            Assert.Equal(0, DatenbankKeySchluesselkasten.LastError.FehlerCode);
        }

        [Fact]
        public void LiteDb_TheDefaultLayoutsAreCreatedOnceAndReadBack()
        {
            string datei = PathAndFiles.ConfigSchluesselkastenDefFile;
            string ordner = Path.GetDirectoryName(datei);
            // The folder listing taken before is compared with the one after, so neither the
            // layout file nor its log may remain.
            var dateien = Directory.GetFiles(ordner);
            // Under Mono, LiteDB leaves its log file (name-log.db) beside the data file when it closes.
            string log = Path.Combine(ordner, Path.GetFileNameWithoutExtension(datei) + "-log" + Path.GetExtension(datei));
            using (new DateiSicherung(datei))
            using (new DateiSicherung(log))
            {
                var db = new DatenbankKeyLiteDb();
                // Reading before anything was created gives an empty list and does not create the
                // file.
                Assert.Empty(db.GetSchluesselkastenDefinitions());
                Assert.False(File.Exists(datei));

                // The first call creates 7 layouts. A second call adds none, so calling it again
                // does not duplicate the defaults.
                var angelegt = db.CreateSchluesselkastenDefinitions();
                Assert.Equal(7, angelegt.Count);
                Assert.Empty(db.CreateSchluesselkastenDefinitions());

                var gelesen = db.GetSchluesselkastenDefinitions();
                Assert.Equal(angelegt.Select(d => d.Id).OrderBy(i => i), gelesen.Select(d => d.Id).OrderBy(i => i));
                foreach (var daten in gelesen)
                {
                    // Each layout's name holds its hook count as a number followed by "Haken". For
                    // a name holding "100 Haken", HakenProReihe × ReihenProSeite × AnzahlSeiten
                    // must come to 100.
                    int haken = int.Parse(Regex.Match(daten.Name, @"(\d+) Haken").Groups[1].Value);
                    Assert.Equal(haken, daten.HakenProReihe * daten.ReihenProSeite * daten.AnzahlSeiten);
                    // MehrereSeiten must be true exactly when a layout has more than one side.
                    Assert.Equal(daten.AnzahlSeiten > 1, daten.MehrereSeiten);
                }
                // The seven totals run from 50 to 350 in steps of 50.
                Assert.Equal(new[] { 50, 100, 150, 200, 250, 300, 350 },
                    gelesen.Select(d => d.HakenProReihe * d.ReihenProSeite * d.AnzahlSeiten).OrderBy(n => n));
            }
            Assert.Equal(dateien.OrderBy(d => d), Directory.GetFiles(ordner).OrderBy(d => d));
        }

        [Fact]
        public void Lageplan_OfAnObjektAndOfItsAnlageAreFoundThroughTheAssignments()
        {
            var (anlage, objekt) = AnlageMitObjekt();
            var plan = new KeyLageplan { Bezeichnung = "Plan " + Unique() };
            var fremd = new KeyLageplan { Bezeichnung = "Plan " + Unique() };
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(plan, false));
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(fremd, false));
            // The plan is assigned with the Objekt on the left. The Anlage finds it through the
            // ObjektAnlage link written by AnlageMitObjekt.
            Zuordnen(KeyMatrix.LageplanObjekt, objekt.Id, plan.Id);

            Assert.Equal(plan.Id, DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(objekt).Single().Id);
            Assert.Equal(plan.Id, DatenbankKeyLageplan.AlleLageplaeneEinerAnlage(anlage).Single().Id);

            // Deleting a plan removes its assignment, so both lookups come back empty.
            Assert.True(DatenbankKeyLageplan.LoescheLageplan(plan.Id));
            Assert.True(DatenbankKeyLageplan.LoescheLageplan(fremd.Id));
            Assert.Empty(DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(objekt));
            Assert.Empty(DatenbankKeyLageplan.AlleLageplaeneEinerAnlage(anlage));
            Assert.Equal(0, DatenbankKeyLageplan.LastError.FehlerCode);
        }

        [Fact]
        public void ErrorPaths_MissingOrInvalidRecordsAreRefusedAndNothingIsWritten()
        {
            long kaesten = DatenbankKeySchluesselkasten.CountAllSchluesselkasten();
            long plaene = DatenbankKeyLageplan.CountAllLageplan();

            // A cabinet named only by whitespace is refused, as is a plan with no name at all.
            Assert.False(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(new KeySchluesselkasten { Bezeichnung = " " }, false));
            Assert.False(DatenbankKeyLageplan.SchreibeLageplan(new KeyLageplan(), false));
            // An element with a negative offset is refused.
            Assert.False(DatenbankKeyLageplanElement.SchreibeLageplanElement(new KeyLageplanElement { Element = "T1", Lageplan = "P", OffsetX = -1 }, false));
            // A null hook list is refused, and so is a hook change with an empty second argument.
            Assert.False(DatenbankKeyKastenHaken.SchreibeKastenHakenListe(null));
            Assert.False(DatenbankKeyKastenHaken.AendereKeyKastenHaken(Unique(), "", "H1"));
            Assert.Equal(kaesten, DatenbankKeySchluesselkasten.CountAllSchluesselkasten());
            Assert.Equal(plaene, DatenbankKeyLageplan.CountAllLageplan());

            // Unknown ids read as null.
            Assert.Null(DatenbankKeySchluesselkasten.LeseSchluesselkasten(Unique()));
            Assert.Null(DatenbankKeyLageplan.LeseLageplan(Unique()));
            Assert.Null(DatenbankKeyLageplanElement.LeseLageplanElement(Unique()));
            // Null parent records give null lists, not empty ones.
            Assert.Null(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinerAnlage(null));
            Assert.Null(DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(null));
            // An empty cabinet id is refused, while an unknown cabinet simply has no hooks.
            Assert.Null(DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(""));
            Assert.Empty(DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(Unique()));
            // None of these refusals or not-found reads leaves an error code; they are reported by
            // return value only.
            Assert.Equal(0, DatenbankKeySchluesselkasten.LastError.FehlerCode);
            Assert.Equal(0, DatenbankKeyKastenHaken.LastError.FehlerCode);
        }
    }
}
