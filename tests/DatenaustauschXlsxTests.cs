using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Syncfusion.XlsIO;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The XLSX importers of Datenaustausch, each reading a sheet made here with XlsIO. None of them writes to
    /// the database.
    /// </summary>
    public class DatenaustauschXlsxTests : IDisposable
    {
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "xlsx-" + Unique());

        public DatenaustauschXlsxTests()
        {
            Directory.CreateDirectory(ordner);
        }

        public void Dispose()
        {
            Directory.Delete(ordner, true);
        }

        /// <summary>
        /// A workbook of one sheet holding the given texts (1-based row and column).
        /// </summary>
        private string Mappe(params (int Zeile, int Spalte, string Text)[] zellen)
        {
            string pfad = Path.Combine(ordner, Unique() + ".xlsx");
            using (var engine = new ExcelEngine())
            {
                IWorkbook mappe = engine.Excel.Workbooks.Create(1);
                foreach (var zelle in zellen)
                {
                    mappe.Worksheets[0].SetText(zelle.Zeile, zelle.Spalte, zelle.Text);
                }
                mappe.SaveAs(pfad);
            }
            return pfad;
        }

        private static (int, int, string)[] Zeile(int zeile, params (int Spalte, string Text)[] zellen)
        {
            return zellen.Select(z => (zeile, z.Spalte, z.Text)).ToArray();
        }

        /// <summary>
        /// A locking plan sheet: key blocks (id, +3 number, +4 stamp, +5 stock) in columns 1 to 52 at
        /// rows 97, 1 and 716 with "x" marks below block 1; the locking system in row 3; the cylinder
        /// table from row 8 (54 cylinder, 55 door, 59 colour, 60 stock, 61 type, 62 name, 63 object,
        /// 65 locking system) under its header in row 7; objects from row 740 (1 id, 2 name).
        /// </summary>
        private string Schliessplan()
        {
            return Mappe(new[]
            {
                Zeile(1, (1, "S1"), (2, "S2"), (3, "S3")), Zeile(4, (1, "101"), (2, "102")), Zeile(5, (1, "GS"), (2, "GS")),
                Zeile(6, (1, "2"), (2, "viele")),
                Zeile(97, (1, "S4")), Zeile(100, (1, "201")), Zeile(101, (1, "HS")), Zeile(102, (1, "1")),
                Zeile(716, (52, "S5")), Zeile(719, (52, "501")), Zeile(720, (52, "BS")), Zeile(721, (52, "0")),
                Zeile(3, (65, "A1"), (66, "Anlage Nord")),
                Zeile(7, (54, "Zylinder"), (55, "Tuer"), (62, "Bezeichnung"), (63, "Objekt"), (65, "Anlage")),
                Zeile(8, (1, "x"), (54, "Z1"), (55, "T1"), (59, "rot"), (60, "3"), (61, "Doppelzylinder"), (62, "Haupteingang"), (63, "O1"), (65, "A1")),
                Zeile(9, (1, "x "), (2, "X"), (54, "Z2"), (60, "viele"), (62, "Keller"), (63, "O1")),
                Zeile(10, (3, "x"), (54, "Z9")),
                Zeile(838, (54, "Z3"), (55, "T3"), (62, "Hof"), (63, "O2"), (65, "A1")),
                Zeile(839, (54, "Z4"), (55, "T4"), (62, "Draussen"), (63, "O2"), (65, "A1")),
                Zeile(739, (1, "O0"), (2, "Davor")), Zeile(740, (1, "O1"), (2, "Verwaltung")), Zeile(741, (1, "O2"), (2, "Lager")),
                Zeile(742, (1, "O3")), Zeile(743, (1, "O4"), (2, "Garage")),
            }.SelectMany(z => z).ToArray());
        }

        private static string Z(KeyMatrix typ, string links, string rechts)
        {
            return $"{(int)typ}:{links}>{rechts}";
        }

        private static string[] Paare(IEnumerable<KeyZuordnung> liste)
        {
            return liste.Select(z => $"{z.Zuordnung}:{z.LinkerWert}>{z.RechterWert}").ToArray();
        }

        /// <summary>
        /// Objekte, Tueren, Schliessanlage and Zylinder are read from their columns of the locking plan:
        /// objects from row 740 until the first blank name, doors and cylinders from rows 8 to 838 when
        /// id and name are set (a stock that is no number gives 0), the locking system from row 3.
        /// </summary>
        [Fact]
        public void StammdatenImporte_ReadObjekteTuerenSchliessanlageAndZylinderOfTheLockingPlan()
        {
            string pfad = Schliessplan();

            var objekte = new ImportObjektXlsx().Execute(pfad);
            Assert.Equal(new[] { "O1:Verwaltung:Verwaltung", "O2:Lager:Lager" },
                objekte.Select(o => $"{o.Id}:{o.Bezeichnung}:{o.Kurzbezeichnung}"));

            var tueren = new ImportTuerXlsx().Execute(pfad);
            Assert.Equal(new[] { "T1:Haupteingang:Haupteingang", "T3:Hof:Hof" },
                tueren.Select(t => $"{t.Id}:{t.Bezeichnung}:{t.Kurzbezeichnung}"));

            var anlage = Assert.Single(new ImportSchliessanlageXlsx().Execute(pfad));
            Assert.Equal(("A1", "Anlage Nord"), (anlage.Id, anlage.Bezeichnung));

            var zylinder = new ImportZylinderXlsx().Execute(pfad);
            Assert.Equal(new[] { "Z1:Haupteingang:rot:Doppelzylinder:3", "Z2:Keller:::0", "Z3:Hof:::0" },
                zylinder.Select(z => $"{z.Id}:{z.Bezeichnung}:{z.Faerbung}:{z.Typ}:{z.Bestand}"));
            Assert.All(zylinder, z => Assert.True(z.Ausleihbar));
        }

        /// <summary>
        /// ImportSchluesselXlsx reads rows 2 to 53 of a key list (1 id, 3 number, 4 stamp, 5 suffix,
        /// 6 stock), blank rows included; ImportSchluesselQuerXlsx reads the key blocks of the locking
        /// plan (block 97 first, then 1 ... 716), columns 1 to 52, dropping keys without a number.
        /// </summary>
        [Fact]
        public void SchluesselImporte_ReadTheKeyListAndTheKeyBlocksOfTheLockingPlan()
        {
            string liste = Mappe(new[]
            {
                Zeile(1, (1, "Id"), (3, "Nummer"), (4, "Praegung"), (5, "Suffix"), (6, "Bestand")),
                Zeile(2, (1, "K1"), (3, "101"), (4, "HS"), (5, "2"), (6, "4")),
                Zeile(3, (1, "K2"), (3, "102"), (4, "GS"), (5, "1"), (6, "viele")),
                Zeile(53, (1, "K52")), Zeile(54, (1, "K53")),
            }.SelectMany(z => z).ToArray());

            var schluessel = new ImportSchluesselXlsx().Execute(liste);
            Assert.Equal(52, schluessel.Count);
            Assert.Equal("K1:101:HS:2:HS - 101:4", $"{schluessel[0].Id}:{schluessel[0].Nummer}:{schluessel[0].Praegung}:{schluessel[0].Suffix}:{schluessel[0].Bezeichnung}:{schluessel[0].Bestand}");
            Assert.Equal(("K2", 0), (schluessel[1].Id, schluessel[1].Bestand));
            Assert.Equal(("", " - ", 0), (schluessel[2].Id, schluessel[2].Bezeichnung, schluessel[2].Bestand));
            Assert.Equal("K52", schluessel[51].Id);

            var quer = new ImportSchluesselQuerXlsx();
            quer.Execute(Schliessplan());
            Assert.Equal(new[] { "S4:201:HS:1:HS - 201:1", "S1:101:GS:1:GS - 101:2", "S2:102:GS:1:GS - 102:0", "S5:501:BS:1:BS - 501:0" },
                quer.Liste.Select(s => $"{s.Id}:{s.Nummer}:{s.Praegung}:{s.Suffix}:{s.Bezeichnung}:{s.Bestand}"));
        }

        /// <summary>
        /// The assignments of the locking plan: door-cylinder, cylinder-locking system and door-object
        /// from rows 8 to 838 when both sides are set, every key of the blocks to the locking system in
        /// row 8, and the plan itself: an exact "x" or "X" below a key in the scanned rows assigns the
        /// key to that row's cylinder.
        /// </summary>
        [Fact]
        public void ZuordnungImporte_ReadTheAssignmentsOfTheLockingPlan()
        {
            string pfad = Schliessplan();
            var import = new ImportZuordnungXlsx();

            Assert.Equal(new[] { Z(KeyMatrix.ZylinderTuer, "T1", "Z1"), Z(KeyMatrix.ZylinderTuer, "T3", "Z3") },
                Paare(import.ExecuteTuerZylinder(pfad)));
            Assert.Equal(new[] { Z(KeyMatrix.ZylinderSchliessanlage, "A1", "Z1"), Z(KeyMatrix.ZylinderSchliessanlage, "A1", "Z3") },
                Paare(import.ExecuteZylinderSchliessanlage(pfad)));
            Assert.Equal(new[] { Z(KeyMatrix.TuerObjekt, "O1", "T1"), Z(KeyMatrix.TuerObjekt, "O2", "T3") },
                Paare(import.ExecuteTuerObjekt(pfad)));
            Assert.Equal(new[] { "S4", "S1", "S2", "S3", "S5" }.Select(s => Z(KeyMatrix.SchluesselSchliessanlage, "A1", s)),
                Paare(import.ExecuteSchluesselSchliessanlage(pfad)));

            // Keys in row 1, rows 8 and 9 scanned: row 10's mark lies outside, "x " is no mark.
            Assert.Equal(new[] { Z(KeyMatrix.Schliessplan, "Z1", "S1"), Z(KeyMatrix.Schliessplan, "Z2", "S2") },
                Paare(new ImportSchliessplanXlsx().Execute(pfad, 1, 8, 10)));
        }

        /// <summary>
        /// ImportSteuerDaten reads the 14 control fields of rows 2 to 15 (1 name, 2 start x, 3 start y,
        /// 4 end y, 5 default), each with the file name in H2; a position that is no number gives -1.
        /// </summary>
        [Fact]
        public void SteuerDaten_ReadsRowsTwoToFifteenWithTheFileNameOfH2()
        {
            string pfad = Mappe(new[]
            {
                Zeile(1, (1, "Feld"), (2, "X"), (3, "Start"), (4, "Ende"), (5, "Standard")), Zeile(2, (8, "vorlage.pdf")),
                Zeile(2, (1, "Name"), (2, "B"), (3, "3"), (4, "9"), (5, "-")),
                Zeile(15, (1, "Ort"), (2, "C"), (3, "oben"))
            }.SelectMany(z => z).ToArray());

            var daten = new ImportSteuerDaten().Execute(pfad);

            Assert.Equal(14, daten.Count);
            Assert.Equal("Name:B:3:9:-", $"{daten[0].Feldname}:{daten[0].StartX}:{daten[0].StartY}:{daten[0].EndeY}:{daten[0].Standard}");
            Assert.Equal("Ort:C:-1:-1", $"{daten[13].Feldname}:{daten[13].StartX}:{daten[13].StartY}:{daten[13].EndeY}");
            Assert.All(daten, d => Assert.Equal("vorlage.pdf", d.FileName));
        }

        /// <summary>
        /// A sheet without the expected columns gives empty lists, the fixed-row importers blank entries.
        /// </summary>
        [Fact]
        public void Importe_GiveNothingForASheetWithoutTheirColumns()
        {
            var zuordnung = new ImportZuordnungXlsx();
            string leer = Mappe((1, 1, "Andere Spalte"));
            Assert.Empty(new ImportObjektXlsx().Execute(leer));
            Assert.Empty(new ImportTuerXlsx().Execute(leer));
            Assert.Empty(new ImportZylinderXlsx().Execute(leer));
            var quer = new ImportSchluesselQuerXlsx();
            quer.Execute(leer);
            Assert.Empty(quer.Liste);
            Assert.Empty(new ImportSchliessplanXlsx().Execute(leer, 1, 8, 10));
            Assert.Empty(zuordnung.ExecuteTuerZylinder(leer));
            Assert.Empty(zuordnung.ExecuteZylinderSchliessanlage(leer));
            Assert.Empty(zuordnung.ExecuteTuerObjekt(leer));
            Assert.Empty(zuordnung.ExecuteSchluesselSchliessanlage(leer));
            var anlage = Assert.Single(new ImportSchliessanlageXlsx().Execute(leer));
            Assert.Equal(("", ""), (anlage.Id, anlage.Bezeichnung));
            Assert.All(new ImportSchluesselXlsx().Execute(leer), s => Assert.Equal(("", 0), (s.Nummer, s.Bestand)));
            Assert.All(new ImportSteuerDaten().Execute(leer), d => Assert.Equal((-1, -1), (d.StartY, d.EndeY)));
        }
    }
}
