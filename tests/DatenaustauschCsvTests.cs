using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The CSV tests empty whole tables (as an import without append does), so they get a database of their own.
    /// </summary>
    [CollectionDefinition("DatenaustauschCsv")]
    public class DatenaustauschCsvCollection : ICollectionFixture<DatenbankStandIn>
    {
    }

    [Collection("DatenaustauschCsv")]
    public class DatenaustauschCsvTests
    {
        public DatenaustauschCsvTests(DatenbankStandIn standIn)
        {
        }

        /// <summary>
        /// A distinct value per field, holding the separator, a quote and an umlaut.
        /// </summary>
        private static string W(string feld) => $"{feld} {Unique()}; \"Grüße\" ä";

        private static string Csv(params string[] zeilen)
        {
            string datei = Path.GetTempFileName();
            File.WriteAllLines(datei, zeilen);
            return datei;
        }

        /// <summary>
        /// Exports the list as BusinessExport.LongExportAlle*Csv does, empties the table and imports
        /// the file as BusinessImport.LongImport*Csv does; every record must be saved again.
        /// </summary>
        private static ImportCsv RundReise(ExportKeyCsv exporter, System.Collections.ICollection liste, Action leeren, ImportCsv import)
        {
            string datei = Path.GetTempFileName();
            try
            {
                exporter.SetListe(liste);
                Assert.True(exporter.Execute(datei));
                Assert.Equal(0, exporter.Fehlercode);
                leeren();
                import.Execute(datei, true);
                Assert.Equal(liste.Count, import.Anzahl);
                return import;
            }
            finally
            {
                File.Delete(datei);
            }
        }

        /// <summary>
        /// Every record as one line of the fields the CSV layout carries, sorted, to compare before and after.
        /// </summary>
        private static List<string> Zeilen<T>(IEnumerable<T> liste, Func<T, object[]> felder) =>
            liste.Select(x => string.Join("|", felder(x))).OrderBy(z => z, StringComparer.Ordinal).ToList();

        private static void Gleich<T>(IEnumerable<T> vorher, IEnumerable<T> nachher, Func<T, object[]> felder)
        {
            Assert.Equal(Zeilen(vorher, felder), Zeilen(nachher, felder));
        }

        /// <summary>
        /// Locations: Liegenschaften, Anlagen, Objekte and Tueren survive export, emptied tables and
        /// import with every column of their layout, values with separator, quote and umlaut included.
        /// </summary>
        [Fact]
        public void Orte_LiegenschaftAnlageObjektTuer_RoundTrip()
        {
            for (int i = 0; i < 2; i++)
            {
                Assert.True(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(new KeyLiegenschaft { Bezeichnung = W("L"), Kurzbezeichnung = W("LK"), Bemerkung = W("LB"), SyncId = W("LS") }, false));
                Assert.True(DatenbankKeyAnlage.SchreibeAnlage(new KeyAnlage { Bezeichnung = W("A"), Kurzbezeichnung = W("AK"), Bemerkung = W("AB"), SyncId = W("AS") }, false));
                Assert.True(DatenbankKeyObjekt.SchreibeObjekt(new KeyObjekt { Bezeichnung = W("O"), Kurzbezeichnung = W("OK"), Bemerkung = W("OB"), SyncId = W("OS"), Typ = W("OT") }, false));
                Assert.True(DatenbankKeyTuer.SchreibeTuer(new KeyTuer { Bezeichnung = W("T"), Kurzbezeichnung = W("TK"), Bemerkung = W("TB"), SyncId = W("TS") }, false));
            }

            var liegenschaften = DatenbankKeyLiegenschaft.ListeAllerLiegenschaften();
            RundReise(new ExportAlleLiegenschaftenCsv(), liegenschaften, DatenbankKeyLiegenschaft.RemoveAll, new ImportKeyLiegenschaftCsv());
            Gleich(liegenschaften, DatenbankKeyLiegenschaft.ListeAllerLiegenschaften(), x => new object[] { x.Bezeichnung, x.Kurzbezeichnung, x.Bemerkung, x.SyncId });

            var anlagen = DatenbankKeyAnlage.ListeAllerAnlagen();
            RundReise(new ExportAlleAnlagenCsv(), anlagen, DatenbankKeyAnlage.RemoveAll, new ImportKeyAnlageCsv());
            Gleich(anlagen, DatenbankKeyAnlage.ListeAllerAnlagen(), x => new object[] { x.Bezeichnung, x.Kurzbezeichnung, x.Bemerkung, x.SyncId });

            var objekte = DatenbankKeyObjekt.ListeAllerObjekte();
            RundReise(new ExportAlleObjekteCsv(), objekte, DatenbankKeyObjekt.RemoveAll, new ImportKeyObjektCsv());
            Gleich(objekte, DatenbankKeyObjekt.ListeAllerObjekte(), x => new object[] { x.Bezeichnung, x.Kurzbezeichnung, x.Bemerkung, x.SyncId, x.Typ });

            var tueren = DatenbankKeyTuer.ListeAllerTueren();
            RundReise(new ExportAlleTuerenCsv(), tueren, DatenbankKeyTuer.RemoveAll, new ImportKeyTuerCsv());
            Gleich(tueren, DatenbankKeyTuer.ListeAllerTueren(), x => new object[] { x.Bezeichnung, x.Kurzbezeichnung, x.Bemerkung, x.SyncId });
        }

        /// <summary>
        /// Locking: Schliessanlagen, Zylinder (flag and numbers too), Schluessel and Schluesselgruppen
        /// survive export, emptied tables and import with every column of their layout.
        /// </summary>
        [Fact]
        public void Schliessung_SchliessanlageZylinderSchluesselGruppe_RoundTrip()
        {
            Assert.True(DatenbankKeySchliessanlage.SchreibeSchliessanlage(new KeySchliessanlage { Bezeichnung = W("S"), AnlagenNummer = W("SN"), Bemerkung = W("SB"), SyncId = W("SS"), Kundennummer = W("SK") }, false));
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(new KeyZylinder
            {
                Ausleihbar = false, Bemerkung = W("ZB"), Besonderheiten = W("ZX"), Bestand = 7, Bezeichnung = W("Z"), Faerbung = W("ZF"),
                Laenge1 = 30.5f, Laenge2 = 45.25f, SyncId = W("ZS"), Typ = W("ZT"),
            }, false));
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(new KeyZylinder { Ausleihbar = true, Bezeichnung = W("Z2"), Bestand = 1, Laenge1 = 40, Laenge2 = 40 }, false));
            Assert.True(DatenbankKeySchluessel.SchreibeSchluessel(new KeySchluessel
            {
                Art = W("KA"), Ausleihbar = false, Bemerkung = W("KB"), Bestand = 3, Bezeichnung = W("K"), Praegung = W("KP"),
                Leihfrist = 14, Suffix = W("KS"), SyncId = W("KY"), Typ = W("KT"), Nummer = W("KN"),
            }, false));
            Assert.True(DatenbankKeySchluesselgruppe.SchreibeSchluesselgruppe(new KeySchluesselgruppe { Bezeichnung = W("G"), Bemerkung = W("GB"), SyncId = W("GS") }, false));

            var anlagen = DatenbankKeySchliessanlage.ListeAllerSchliessanlagen();
            RundReise(new ExportAlleSchliessanlagenCsv(), anlagen, DatenbankKeySchliessanlage.RemoveAll, new ImportKeySchliessanlageCsv());
            Gleich(anlagen, DatenbankKeySchliessanlage.ListeAllerSchliessanlagen(), x => new object[] { x.Bezeichnung, x.AnlagenNummer, x.Bemerkung, x.SyncId, x.Kundennummer });

            var zylinder = DatenbankKeyZylinder.ListeAllerZylinder();
            RundReise(new ExportAlleZylinderCsv(), zylinder, DatenbankKeyZylinder.RemoveAll, new ImportKeyZylinderCsv());
            Gleich(zylinder, DatenbankKeyZylinder.ListeAllerZylinder(), x => new object[]
                { x.Ausleihbar, x.Bemerkung, x.Besonderheiten, x.Bestand, x.Bezeichnung, x.Faerbung, x.Laenge1, x.Laenge2, x.SyncId, x.Typ });

            var schluessel = DatenbankKeySchluessel.ListeAllerSchluessel();
            RundReise(new ExportAlleSchluesselCsv(), schluessel, DatenbankKeySchluessel.RemoveAll, new ImportKeySchluesselCsv());
            Gleich(schluessel, DatenbankKeySchluessel.ListeAllerSchluessel(), x => new object[]
                { x.Art, x.Ausleihbar, x.Bemerkung, x.Bestand, x.Bezeichnung, x.Praegung, x.Leihfrist, x.Suffix, x.SyncId, x.Typ, x.Nummer });

            var gruppen = DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen();
            RundReise(new ExportAlleSchluesselgruppenCsv(), gruppen, DatenbankKeySchluesselgruppe.RemoveAll, new ImportKeySchluesselgruppeCsv());
            Gleich(gruppen, DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen(), x => new object[] { x.Bezeichnung, x.Bemerkung, x.SyncId });
        }

        /// <summary>
        /// Schluesselkaesten and Lageplaene survive export, emptied tables and import with every column of their layout.
        /// </summary>
        [Fact]
        public void SchluesselkastenUndLageplan_RoundTrip()
        {
            Assert.True(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(new KeySchluesselkasten { Bezeichnung = W("SK"), Bemerkung = W("SKB"), SyncId = W("SKS") }, false));
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(new KeyLageplan { Bezeichnung = W("LP"), Dateiname = W("LPD") + ".png", Bemerkung = W("LPB"), SyncId = W("LPS") }, false));

            var kaesten = DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten();
            RundReise(new ExportAlleSchluesselkastenCsv(), kaesten, DatenbankKeySchluesselkasten.RemoveAll, new ImportKeySchluesselkastenCsv());
            Gleich(kaesten, DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten(), x => new object[] { x.Bezeichnung, x.Bemerkung, x.SyncId });

            var plaene = DatenbankKeyLageplan.ListeAllerLageplaene();
            RundReise(new ExportAlleLageplaeneCsv(), plaene, DatenbankKeyLageplan.RemoveAll, new ImportKeyLageplanCsv());
            Gleich(plaene, DatenbankKeyLageplan.ListeAllerLageplaene(), x => new object[] { x.Bezeichnung, x.Dateiname, x.Bemerkung, x.SyncId });
        }

        /// <summary>
        /// The assignments exported to a file of their own hold the records that the snapshot writes:
        /// id, left, right, superior and matrix.
        /// </summary>
        [Fact]
        public void Zuordnungen_ExportToAFile()
        {
            var zuordnung = new KeyZuordnung(KeyMatrix.ZylinderTuer) { Id = Unique(), LinkerWert = Unique(), RechterWert = Unique(), Superior = Unique() };
            var exporter = new ExportAlleZuordnungen();
            exporter.SetListe(new KeyZuordnungCollection { zuordnung });
            string datei = Path.GetTempFileName();
            try
            {
                Assert.True(exporter.Execute(datei));
                string zeile = File.ReadAllLines(datei).Single();
                Assert.All(new[] { zuordnung.Id, zuordnung.LinkerWert, zuordnung.RechterWert, zuordnung.Superior }, wert => Assert.Contains(wert, zeile));
            }
            finally
            {
                File.Delete(datei);
            }
        }

        /// <summary>
        /// Exporting an empty table fails with ZeroElements and writes no file.
        /// </summary>
        [Fact]
        public void Export_OfAnEmptyTable_ReportsZeroElements()
        {
            DatenbankKeySchluesselgruppe.RemoveAll();
            string datei = Path.Combine(Path.GetTempPath(), Unique() + ".csv");
            var exporter = new ExportAlleSchluesselgruppenCsv();
            exporter.SetListe(DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen());

            Assert.False(exporter.Execute(datei));
            Assert.Equal((int)ExportFehlercode.ZeroElements, exporter.Fehlercode);
            Assert.False(File.Exists(datei));
        }

        /// <summary>
        /// Columns are found by header name: a missing required column makes every row invalid, so
        /// nothing is saved; missing optional columns get defaults (Bestand 0, lendable), text in a
        /// number column gives -1, and a row without a Bezeichnung is skipped while the others are saved.
        /// </summary>
        [Fact]
        public void Import_WithMissingColumnsOrValues_SavesOnlyValidRows()
        {
            long tueren = DatenbankKeyTuer.CountAllTueren();
            string datei = Csv("\"tuerbezeichnung\";\"tuerbemerkung\"", $"\"{Unique()}\";\"ohne Kurzbezeichnung\"");
            var tuerImport = new ImportKeyTuerCsv();
            tuerImport.Execute(datei, true);
            File.Delete(datei);
            Assert.Equal(0, tuerImport.Anzahl);
            Assert.Equal(tueren, DatenbankKeyTuer.CountAllTueren());

            string bezeichnung = Unique();
            datei = Csv("\"schluesselleihfrist\";\"schluesselbezeichnung\"", $"\"abc\";\"{bezeichnung}\"", "\"5\";\"\"");
            var import = new ImportKeySchluesselCsv();
            import.Execute(datei, true);
            File.Delete(datei);
            Assert.Equal(1, import.Anzahl);
            Assert.Equal(2, import.DoneSets);
            // Details, which the import message reads, give the saved records of the rows read.
            Assert.Equal((1, 2), (import.Details.AnzahlBearbeitet, import.Details.AnzahlGesamt));
            var schluessel = DatenbankKeySchluessel.ListeAllerSchluessel().Single(s => s.Bezeichnung == bezeichnung);
            Assert.Equal(-1, schluessel.Leihfrist);
            Assert.Equal(0, schluessel.Bestand);
            Assert.True(schluessel.Ausleihbar);
        }

        /// <summary>
        /// A line with too few fields, or with an unclosed quote that swallows the rest of the file,
        /// makes the import throw while reading, before anything (not even the good rows) is saved.
        /// </summary>
        [Fact]
        public void Import_WithABrokenLine_ThrowsAndSavesNothing()
        {
            string kopf = "\"liegenschaftbezeichnung\";\"liegenschaftkurzbezeichnung\";\"liegenschaftbemerkung\";\"liegenschaftsyncid\"";
            string gut = $"\"{Unique()}\";\"K\";\"B\";\"S\"";
            foreach (string kaputt in new[] { $"\"{Unique()}\";\"K\"", $"\"{Unique()};\"K\";\"B\";\"S\"" })
            {
                long vorher = DatenbankKeyLiegenschaft.CountAllLiegenschaften();
                string datei = Csv(kopf, gut, kaputt, gut);
                Assert.ThrowsAny<Exception>(() => new ImportKeyLiegenschaftCsv().Execute(datei, true));
                File.Delete(datei);
                Assert.Equal(vorher, DatenbankKeyLiegenschaft.CountAllLiegenschaften());
            }
        }
    }
}
