using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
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

        /// <summary>
        /// Saves three free hooks H1 to H3 as the hook editor does: the cabinet's hooks are deleted and all written anew.
        /// </summary>
        private static void HakenSpeichern(KeySchluesselkasten kasten)
        {
            var liste = new KeyKastenHakenCollection();
            for (int nummer = 1; nummer <= 3; nummer++)
            {
                liste.Add(new KeyKastenHaken { IdSchluesselkasten = kasten.Id, HakenId = "H" + nummer, HakenNummer = nummer, Template = "SchluesselHaken" });
            }
            DatenbankKeyKastenHaken.LoescheKeyKastenHakenEinesSchluesselkastens(kasten.Id);
            Assert.True(DatenbankKeyKastenHaken.SchreibeKastenHakenListe(liste));
        }

        private static KeyLageplanElementCollection Elemente(KeyLageplan plan, params string[] elemente)
        {
            var liste = new KeyLageplanElementCollection();
            foreach (string element in elemente)
            {
                liste.Add(new KeyLageplanElement { Element = element, Lageplan = plan.Id, EntityTyp = 3, OffsetX = 10.7, OffsetY = 20 });
            }
            return liste;
        }

        [Fact]
        public void Schluesselkasten_IsCreatedChangedAndDeletedWithItsHistory()
        {
            long vorher = DatenbankKeySchluesselkasten.CountAllSchluesselkasten();
            var kasten = new KeySchluesselkasten { Bezeichnung = "Kasten " + Unique(), Bemerkung = "im Flur" };
            kasten.Standort.Ort = "Lager";
            kasten.Verantwortlich.Bemerkung = "Hausmeister";

            Assert.True(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(kasten, false));
            Assert.True(DatenbankHistorieHelper.ErstelleHistorie(null, kasten, KeyEintragstyp.EintragstypNeuAnlage));
            var gelesen = DatenbankKeySchluesselkasten.LeseSchluesselkasten(kasten.Id);
            Assert.Equal("Lager", gelesen.Standort.Ort);
            Assert.Equal(vorher + 1, DatenbankKeySchluesselkasten.CountAllSchluesselkasten());

            var neu = DatenbankKeySchluesselkasten.LeseSchluesselkasten(kasten.Id);
            neu.Bezeichnung = kasten.Bezeichnung + " neu";
            Assert.True(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(neu, false));
            Assert.True(DatenbankHistorieHelper.ErstelleHistorie(gelesen, neu, KeyEintragstyp.EintragstypVeraenderung));
            Assert.Equal(kasten.Bezeichnung + " neu", DatenbankKeySchluesselkasten.LeseSchluesselkasten(kasten.Id).Bezeichnung);
            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenMit(kasten.Bezeichnung + " neu").Single().Id);

            Assert.True(DatenbankKeySchluesselkasten.LoescheSchluesselkasten(kasten.Id));
            Assert.True(DatenbankHistorieHelper.ErstelleHistorie(neu, null, KeyEintragstyp.EintragstypLoeschung));
            Assert.Null(DatenbankKeySchluesselkasten.LeseSchluesselkasten(kasten.Id));
            Assert.Equal(vorher, DatenbankKeySchluesselkasten.CountAllSchluesselkasten());

            // The box and its responsible person both have a remark; each keeps its own history field.
            var historie = DatenbankKeyHistorie.AlleHistorienMit(kasten.Id);
            Assert.Equal(new List<KeyEintragstyp> { KeyEintragstyp.EintragstypLoeschung, KeyEintragstyp.EintragstypVeraenderung, KeyEintragstyp.EintragstypNeuAnlage },
                historie.Select(h => h.Typ).OrderBy(t => t).ToList());
            Assert.All(historie, h => Assert.Equal(KeyEntityTyp.KeySchluesselkasten, h.Entity));
            var neuanlage = historie.Single(h => h.Typ == KeyEintragstyp.EintragstypNeuAnlage);
            Assert.Equal("im Flur", neuanlage.After["HistorieFeldBemerkung"].AsString);
            Assert.Equal("Hausmeister", neuanlage.After["Verantwortlich_HistorieFeldBemerkung"].AsString);
            Assert.Equal(0, DatenbankKeySchluesselkasten.LastError.FehlerCode);
        }

        [Fact]
        public void Schluesselkasten_OfAnObjektItsAnlageAndAKeyAreFoundThroughTheAssignments()
        {
            var (anlage, objekt) = AnlageMitObjekt();
            var kasten = NeuerKasten();
            var fremd = NeuerKasten();
            string schluessel = Unique();
            Zuordnen(KeyMatrix.SchluesselkastenObjekt, objekt.Id, kasten.Id);
            Zuordnen(KeyMatrix.SchluesselSchluesselkasten, kasten.Id, schluessel);

            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesObjekts(objekt).Single().Id);
            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenEinerAnlage(anlage).Single().Id);
            Assert.Equal(kasten.Id, DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesSchluessel(new KeySchluessel { Id = schluessel }).Single().Id);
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
        public void KastenHaken_AKeyIsHungFoundByCabinetAndHookAndTheHookFreedAndRemoved()
        {
            var kasten = NeuerKasten();
            HakenSpeichern(kasten);
            Assert.Equal(3, DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(kasten.Id).Count);

            Assert.True(DatenbankKeyKastenHaken.AendereKeyKastenHaken(kasten.Id, "S7", "H2"));
            Assert.False(DatenbankKeyKastenHaken.AendereKeyKastenHaken(kasten.Id, "S7", "H9"));
            var haken = DatenbankKeyKastenHaken.LeseKeyKastenHaken(kasten.Id, "H2");
            Assert.Equal("S7", haken.SchluesselId);
            Assert.Equal(2, DatenbankKeyKastenHaken.LeseKeyKastenHaken(haken.Id).HakenNummer);

            // Saved again with the key taken off, the hook is free and no hook is added.
            HakenSpeichern(kasten);
            haken = DatenbankKeyKastenHaken.LeseKeyKastenHaken(kasten.Id, "H2");
            Assert.Null(haken.SchluesselId);
            Assert.Equal(3, DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(kasten.Id).Count);

            Assert.True(DatenbankKeyKastenHaken.LoescheKeyKastenHaken(haken.Id));
            Assert.Null(DatenbankKeyKastenHaken.LeseKeyKastenHaken(kasten.Id, "H2"));
            Assert.Equal(2, DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(kasten.Id).Count);
            // Deleting the cabinet deletes its hooks.
            Assert.True(DatenbankKeySchluesselkasten.LoescheSchluesselkasten(kasten.Id));
            Assert.Empty(DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(kasten.Id));
            Assert.Equal(0, DatenbankKeyKastenHaken.LastError.FehlerCode);
        }

        [Fact]
        public void LiteDb_TheDefaultLayoutsAreCreatedOnceAndReadBack()
        {
            string datei = PathAndFiles.ConfigSchluesselkastenDefFile;
            string ordner = Path.GetDirectoryName(datei);
            var dateien = Directory.GetFiles(ordner);
            // Under Mono, LiteDB leaves its log file (name-log.db) beside the data file when it closes.
            string log = Path.Combine(ordner, Path.GetFileNameWithoutExtension(datei) + "-log" + Path.GetExtension(datei));
            using (new DateiSicherung(datei))
            using (new DateiSicherung(log))
            {
                var db = new DatenbankKeyLiteDb();
                Assert.Empty(db.GetSchluesselkastenDefinitions());
                Assert.False(File.Exists(datei));

                var angelegt = db.CreateSchluesselkastenDefinitions();
                Assert.Equal(7, angelegt.Count);
                Assert.Empty(db.CreateSchluesselkastenDefinitions());

                var gelesen = db.GetSchluesselkastenDefinitions();
                Assert.Equal(angelegt.Select(d => d.Id).OrderBy(i => i), gelesen.Select(d => d.Id).OrderBy(i => i));
                foreach (var daten in gelesen)
                {
                    int haken = int.Parse(Regex.Match(daten.Name, @"(\d+) Haken").Groups[1].Value);
                    Assert.Equal(haken, daten.HakenProReihe * daten.ReihenProSeite * daten.AnzahlSeiten);
                    Assert.Equal(daten.AnzahlSeiten > 1, daten.MehrereSeiten);
                }
                Assert.Equal(new[] { 50, 100, 150, 200, 250, 300, 350 },
                    gelesen.Select(d => d.HakenProReihe * d.ReihenProSeite * d.AnzahlSeiten).OrderBy(n => n));
            }
            Assert.Equal(dateien.OrderBy(d => d), Directory.GetFiles(ordner).OrderBy(d => d));
        }

        [Fact]
        public void Lageplan_WithElementsIsWrittenReadAndDeletedWithItsHistory()
        {
            long vorher = DatenbankKeyLageplan.CountAllLageplan();
            var plan = new KeyLageplan { Bezeichnung = "Plan " + Unique(), Dateiname = "plan.png" };
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(plan, false));
            Assert.True(DatenbankHistorieHelper.ErstelleHistorie(null, plan, KeyEintragstyp.EintragstypNeuAnlage));
            Assert.Equal(vorher + 1, DatenbankKeyLageplan.CountAllLageplan());

            // The drawing saves all its nodes as new elements, which replace the plan's elements, then the plan.
            Assert.True(DatenbankKeyLageplanElement.SchreibeElementeListe(Elemente(plan, "T1", "T2"), plan.Id));
            Assert.True(DatenbankKeyLageplanElement.SchreibeElementeListe(Elemente(plan, "T1"), plan.Id));
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(plan, false));

            var gelesen = DatenbankKeyLageplan.LeseLageplan(plan.Id);
            Assert.Equal("plan.png", gelesen.Dateiname);
            Assert.Equal(plan.Id, DatenbankKeyLageplan.AlleLageplaeneMit(plan.Bezeichnung).Single().Id);
            var element1 = DatenbankKeyLageplanElement.LageplanElementeEinesLageplans(plan.Id).Single();
            Assert.Equal("T1", element1.Element);
            Assert.Equal(10, DatenbankKeyLageplanElement.LeseLageplanElement(element1.Id).OffsetX);

            Assert.True(DatenbankKeyLageplanElement.LoescheLageplanElement(element1.Id));
            Assert.Null(DatenbankKeyLageplanElement.LeseLageplanElement(element1.Id));
            Assert.Empty(DatenbankKeyLageplanElement.LageplanElementeEinesLageplans(plan.Id));

            Assert.True(DatenbankKeyLageplan.LoescheLageplan(plan.Id));
            Assert.True(DatenbankHistorieHelper.ErstelleHistorie(gelesen, null, KeyEintragstyp.EintragstypLoeschung));
            Assert.Null(DatenbankKeyLageplan.LeseLageplan(plan.Id));
            Assert.Equal(vorher, DatenbankKeyLageplan.CountAllLageplan());
            var historie = DatenbankKeyHistorie.AlleHistorienMit(plan.Id);
            Assert.Equal(2, historie.Count);
            Assert.All(historie, h => Assert.Equal(KeyEntityTyp.KeyLageplan, h.Entity));
            Assert.Equal(0, DatenbankKeyLageplan.LastError.FehlerCode);
            Assert.Equal(0, DatenbankKeyLageplanElement.LastError.FehlerCode);
        }

        [Fact]
        public void Lageplan_OfAnObjektAndOfItsAnlageAreFoundThroughTheAssignments()
        {
            var (anlage, objekt) = AnlageMitObjekt();
            var plan = new KeyLageplan { Bezeichnung = "Plan " + Unique() };
            var fremd = new KeyLageplan { Bezeichnung = "Plan " + Unique() };
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(plan, false));
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(fremd, false));
            Zuordnen(KeyMatrix.LageplanObjekt, objekt.Id, plan.Id);

            Assert.Equal(plan.Id, DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(objekt).Single().Id);
            Assert.Equal(plan.Id, DatenbankKeyLageplan.AlleLageplaeneEinerAnlage(anlage).Single().Id);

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

            Assert.False(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(new KeySchluesselkasten { Bezeichnung = " " }, false));
            Assert.False(DatenbankKeyLageplan.SchreibeLageplan(new KeyLageplan(), false));
            Assert.False(DatenbankKeyLageplanElement.SchreibeLageplanElement(new KeyLageplanElement { Element = "T1", Lageplan = "P", OffsetX = -1 }, false));
            Assert.False(DatenbankKeyKastenHaken.SchreibeKastenHakenListe(null));
            Assert.False(DatenbankKeyKastenHaken.AendereKeyKastenHaken(Unique(), "", "H1"));
            Assert.Equal(kaesten, DatenbankKeySchluesselkasten.CountAllSchluesselkasten());
            Assert.Equal(plaene, DatenbankKeyLageplan.CountAllLageplan());

            Assert.Null(DatenbankKeySchluesselkasten.LeseSchluesselkasten(Unique()));
            Assert.Null(DatenbankKeyLageplan.LeseLageplan(Unique()));
            Assert.Null(DatenbankKeyLageplanElement.LeseLageplanElement(Unique()));
            Assert.Null(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinerAnlage(null));
            Assert.Null(DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(null));
            // An empty cabinet id is refused, while an unknown cabinet simply has no hooks.
            Assert.Null(DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(""));
            Assert.Empty(DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(Unique()));
            Assert.Equal(0, DatenbankKeySchluesselkasten.LastError.FehlerCode);
            Assert.Equal(0, DatenbankKeyKastenHaken.LastError.FehlerCode);
        }
    }
}
