/*
 * Tests the XLSX reports built on XlsXMaster. Each test writes people, items, assignments or
 * loans, then Erstelle attaches ErrorFired, calls BerichtErstellen with a template path from
 * Vorlage, and Tabelle reads the workbook back as rows keyed by the column titles in sheet row 4.
 * Every instance has its own output folder and error list; the constructor creates the folder,
 * Dispose deletes it, and most tests finish by requiring the list to be empty. Stock lists read
 * all records in the shared database, so they run inside Unbegrenzt, which lifts the record cap
 * and always restores it. AbfragenDaten supplies the fixed date, the template paths and the loans.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Rennorex.Schluesselverwaltung.Abfragen;
using Rennorex.Schluesselverwaltung.Abfragen.Belege;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Syncfusion.Pdf.Parsing;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.AbfragenDaten;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The XLSX reports of Abfragen as BusinessAusgaben (BusinessLayer) calls them: a new report object with
    /// ErrorFired attached, the search criterion set, then BerichtErstellen with the template from
    /// the program's template folder. The produced workbook is read back with ClosedXML: the report
    /// name in A1, the template's column titles in row 4 and one record per row from row 5.
    /// </summary>
    [Collection("Datenbank")]
    public class AbfragenBerichtTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and its own
        /// error list.
        /// </summary>
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "berichte-" + Unique());
        private readonly List<KeyErrorEventArg> fehler = new List<KeyErrorEventArg>();

        public AbfragenBerichtTests(DatenbankStandIn standIn)
        {
            Directory.CreateDirectory(ordner);
        }

        public void Dispose()
        {
            // The recursive delete also removes the PDFs written beside the workbooks.
            Directory.Delete(ordner, true);
        }

        private string Ziel()
        {
            return Path.Combine(ordner, "bericht-" + Unique() + ".xlsx");
        }

        /// <summary>
        /// Builds the report as BusinessAusgaben does and returns the written file.
        /// </summary>
        private string Erstelle(XlsXMaster master, string vorlage, bool pdf = false)
        {
            string datei = Ziel();
            // The handler adds to the instance list, which gathers events from every report a test
            // builds.
            master.ErrorFired += (sender, e) => fehler.Add(e);
            // The final argument asks for a PDF copy; success needs both a true result and
            // FehlerCode None.
            Assert.True(master.BerichtErstellen(Vorlage(vorlage), datei, "Bericht " + vorlage, false, false, pdf));
            Assert.Equal(DokumentenFehlercode.None, master.FehlerCode);
            return datei;
        }

        /// <summary>
        /// The data rows of a report, each as column title (sheet row 4) to cell text.
        /// </summary>
        internal static List<Dictionary<string, string>> Tabelle(string datei)
        {
            using (var buch = new XLWorkbook(datei))
            {
                var blatt = buch.Worksheet(1);
                // The last used cell in row 4 sets the column count, so titles are read from
                // column 1 up to it.
                int spalten = blatt.Row(4).LastCellUsed().Address.ColumnNumber;
                var titel = Enumerable.Range(1, spalten).Select(s => blatt.Cell(4, s).GetString()).ToList();
                // Data rows run from row 5 up to the last used row. For example, a last used row
                // of 7 gives rows 5, 6 and 7, and a sheet whose last used row is the title row
                // gives none. ToDictionary throws on duplicate titles.
                return Enumerable.Range(5, Math.Max(0, blatt.LastRowUsed().RowNumber() - 4))
                    .Select(z => titel.Select((t, s) => new { t, wert = blatt.Cell(z, s + 1).GetString() }).ToDictionary(x => x.t, x => x.wert))
                    .ToList();
            }
        }

        /// <summary>
        /// The single row of a report whose column holds the value.
        /// </summary>
        private static Dictionary<string, string> Zeile(List<Dictionary<string, string>> tabelle, string spalte, string wert)
        {
            // Single throws when no row or more than one row holds the value.
            return tabelle.Single(z => z[spalte] == wert);
        }

        /// <summary>
        /// Runs the action with the free edition's cap of 15 records lifted, as the shared database holds other tests' records.
        /// </summary>
        internal static void Unbegrenzt(Action aktion)
        {
            // The cap lives on the shared database object, so the old value is saved first.
            var datenbank = BaseSingle.GetDatabase();
            long saetze = datenbank.NumberOfDataSets;
            datenbank.NumberOfDataSets = long.MaxValue;
            try
            {
                aktion();
            }
            finally
            {
                // The finally block restores the cap even when the action throws, so later tests
                // see the original limit.
                datenbank.NumberOfDataSets = saetze;
            }
        }

        /// <summary>
        /// The text shown in a PDF: the strings of its pages' text operators, read with PDFsharp.
        /// </summary>
        internal static string PdfText(string datei)
        {
            using (var pdf = PdfReader.Open(datei, PdfDocumentOpenMode.Import))
            {
                // Each page's content stream is parsed; the collected strings are joined with
                // newlines.
                return string.Join("\n", pdf.Pages.Cast<PdfPage>().SelectMany(seite => Texte(ContentReader.ReadContent(seite))));
            }
        }

        private static IEnumerable<string> Texte(CObject objekt)
        {
            // Strings yield their value, operators recurse into their operands and sequences into
            // their items, so strings nested in arrays are found too; any other object yields
            // nothing.
            return objekt is CString text ? new[] { text.Value }
                : objekt is COperator op ? op.Operands.SelectMany(Texte)
                : objekt is CSequence folge ? folge.SelectMany(Texte)
                : Enumerable.Empty<string>();
        }

        private static KeyPerson NeuePerson()
        {
            // Rows are looked up by Name1, which is unique, and by the unique personnel number.
            var person = new KeyPerson { Anrede = "Herr", Personalnummer = "P-" + Unique() };
            person.Adresse.Name1 = "Muster " + Unique();
            person.Adresse.Name2 = "Max";
            Assert.True(DatenbankKeyPerson.SchreibePerson(person, false));
            return person;
        }

        private static KeySchluessel NeuerSchluessel(int bestand = 5)
        {
            var schluessel = new KeySchluessel { Bezeichnung = "Schluessel " + Unique(), Nummer = "N-" + Unique(), Praegung = "PR", Bestand = bestand, Ausleihbar = true };
            Assert.True(DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false));
            return schluessel;
        }

        private static KeyZylinder NeuerZylinder(int bestand = 5)
        {
            var zylinder = new KeyZylinder { Bezeichnung = "Zylinder " + Unique(), Typ = "Doppel", Bestand = bestand, Ausleihbar = true };
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(zylinder, false));
            return zylinder;
        }

        private static KeySchliessanlage NeueSchliessanlage()
        {
            var anlage = new KeySchliessanlage { Bezeichnung = "Anlage " + Unique() };
            Assert.True(DatenbankKeySchliessanlage.SchreibeSchliessanlage(anlage, false));
            return anlage;
        }

        /// <summary>
        /// Stores an assignment as BusinessZuordnungen does: the parent on the left, the child on the right.
        /// </summary>
        private static void Zuordnen(KeyMatrix matrix, KeyCompound eltern, KeyCompound kind)
        {
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(matrix) { LinkerWert = eltern.Id, RechterWert = kind.Id }, true));
        }

        [Fact]
        public void EinesElternteils_OnlyTheKeysAndCylindersAssignedToTheLockingSystemOrDoorAreListed()
        {
            // Two keys belong to the locking system and one unrelated key does not; the cylinder
            // is linked to both the system and the door, and the locking plan links it only to the
            // second key.
            var anlage = NeueSchliessanlage();
            var schluessel = new[] { NeuerSchluessel(), NeuerSchluessel() };
            var fremd = NeuerSchluessel();
            var zylinder = NeuerZylinder();
            var tuer = new KeyTuer { Bezeichnung = "Tuer " + Unique(), Kurzbezeichnung = "T" };
            Assert.True(DatenbankKeyTuer.SchreibeTuer(tuer, false));
            foreach (var s in schluessel)
            {
                Zuordnen(KeyMatrix.SchluesselSchliessanlage, anlage, s);
            }
            Zuordnen(KeyMatrix.ZylinderSchliessanlage, anlage, zylinder);
            Zuordnen(KeyMatrix.ZylinderTuer, tuer, zylinder);
            Zuordnen(KeyMatrix.Schliessplan, zylinder, schluessel[1]);

            var schluesselDerAnlage = Tabelle(Erstelle(new XlsxAusgabeAlleSchluesselEinerSchliessanlage { SuchKriterium = anlage }, "templatereportschluesselschliessanlage.xlsx"));
            var zylinderDerAnlage = Tabelle(Erstelle(new XlsxAusgabeAlleZylinderEinerSchliessanlage { SuchKriterium = anlage }, "templatereportzylinderschliessanlage.xlsx"));
            var schluesselDerTuer = Tabelle(Erstelle(new XlsxAusgabeAlleSchluesselEinerTuer { SuchKriterium = tuer }, "templatereportschluesseltuer.xlsx"));

            // Both sides are sorted, so the order of the report's rows does not matter.
            Assert.Equal(schluessel.Select(s => s.Bezeichnung).OrderBy(b => b), schluesselDerAnlage.Select(z => z["Bezeichnung"]).OrderBy(b => b));
            Assert.Equal(schluessel[0].Nummer, Zeile(schluesselDerAnlage, "Bezeichnung", schluessel[0].Bezeichnung)["Nummer"]);
            Assert.Equal(zylinder.Bezeichnung, zylinderDerAnlage.Single()["Bezeichnung"]);
            // The door's keys are the keys of its cylinders in the locking plan.
            Assert.Equal(schluessel[1].Bezeichnung, schluesselDerTuer.Single()["Bezeichnung"]);
            // The unrelated key must not leak into the locking system's list.
            Assert.DoesNotContain(schluesselDerAnlage, z => z["Bezeichnung"] == fremd.Bezeichnung);
            Assert.Empty(fehler);
        }

        [Fact]
        public void Entleihen_TheKeysLentToAPersonAndWhoHasAKeyOrCylinderAreListed()
        {
            var person = NeuePerson();
            var andere = NeuePerson();
            var schluessel = NeuerSchluessel();
            var zylinder = NeuerZylinder();
            // The key goes to two holders, 2 to one and 1 to the other, so the who-has list must
            // show one row per holder with each count.
            Verleihe(schluessel, person, 2);
            Verleihe(schluessel, andere, 1);
            Verleihe(zylinder, andere, 3);

            var einerPerson = Tabelle(Erstelle(new XlsxAusgabeEntlieheneSchluesselEinerPerson { SuchKriterium = person }, "templatereportentlieheschluesselperson.xlsx"));
            var werHatSchluessel = Tabelle(Erstelle(new XlsxAusgabeWerHatSchluesselX { SuchKriterium = schluessel }, "templatereportwerhatschluesselx.xlsx"));
            var werHatZylinder = Tabelle(Erstelle(new XlsxAusgabeWerHatZylinderX { SuchKriterium = zylinder }, "templatereportwerhatzylinderx.xlsx"));

            var leihe = einerPerson.Single();
            // The return date is 14 days after the loan date, because Verleihe sets it that way.
            Assert.Equal(new[] { schluessel.Nummer, schluessel.Bezeichnung, "2", Heute.ToShortDateString(), Heute.AddDays(14).ToShortDateString(), "Nein" },
                new[] { leihe["Nummer"], leihe["Bezeichnung"], leihe["Anzahl"], leihe["Ausgabedatum"], leihe["Rückgabedatum"], leihe["Dauerleihe"] });
            // Counts are compared as strings sorted as text; "1" comes before "2".
            Assert.Equal(new[] { "1", "2" }, werHatSchluessel.Select(z => z["Anzahl"]).OrderBy(a => a));
            Assert.Equal("2", Zeile(werHatSchluessel, "Name", person.Adresse.Name1)["Anzahl"]);
            Assert.Equal(person.Personalnummer, Zeile(werHatSchluessel, "Name", person.Adresse.Name1)["Personalnummer"]);
            // The list windows' Excel export hands over the loans they show as DataList.
            var ausListe = Tabelle(Erstelle(new XlsxAusgabeWerHatSchluesselXFromList
            {
                DataList = new ObservableCollection<KeyEntleiheInformationen>(DatenbankKeyEntleiheInformationen.AlleEntleihenVonSchluesselX(schluessel).Where(e => e.Anzahl == 1)),
            }, "templatereportwerhatschluesselx.xlsx"));
            Assert.Equal(andere.Adresse.Name1, ausListe.Single()["Name"]);
            var z2 = werHatZylinder.Single();
            Assert.Equal(new[] { andere.Adresse.Name1, "3" }, new[] { z2["Name"], z2["Anzahl"] });
            Assert.Empty(fehler);
        }

        [Fact]
        public void Bestandliste_StockListsShowTotalAvailableLentAndLostCounts()
        {
            // Key stock is 4 with 3 lent, and cylinder stock is 2 with 1 lent.
            var schluessel = NeuerSchluessel(4);
            var zylinder = NeuerZylinder(2);
            var person = NeuePerson();
            Verleihe(schluessel, person, 3);
            Verleihe(zylinder, person, 1);
            // The external data adds 1 lost, 2 defective and 3 stolen to the key, as the stock row
            // reads back.
            Assert.True(DatenbankKeyExternalData.SchreibeExternalData(new KeyExternalData(schluessel.Id, 1, 2, 3), true));
            List<Dictionary<string, string>> schluesselBestand = null, zylinderBestand = null;

            // The stock lists cover every item in the shared database, so the cap is lifted while
            // they are built; the lambda fills the outer variables.
            Unbegrenzt(() =>
            {
                schluesselBestand = Tabelle(Erstelle(new XlsxAusgabeBestandlisteSchluessel(), "templatereportbestandschluessel.xlsx"));
                zylinderBestand = Tabelle(Erstelle(new XlsxAusgabeBestandlisteZylinder(), "templatereportbestandzylinder.xlsx"));
            });

            var s = Zeile(schluesselBestand, "Bezeichnung", schluessel.Bezeichnung);
            // The total adds the stock and all other counts: 4 available + 3 lent + 1 + 2 + 3 =
            // 13. The available count equals the stock, because loans are not subtracted from it.
            Assert.Equal(new[] { schluessel.Nummer, "13", "4", "3", "1", "2", "3" },
                new[] { s["Nummer"], s["Gesamt"], s["Verfügbar"], s["Entliehen"], s["Verloren"], s["Defekt"], s["Gestohlen"] });
            var z = Zeile(zylinderBestand, "Bezeichnung", zylinder.Bezeichnung);
            // The cylinder total is 2 available + 1 lent = 3.
            Assert.Equal(new[] { "Doppel", "3", "2", "1" }, new[] { z["Typ"], z["Gesamt"], z["Verfügbar"], z["Entliehen"] });
            Assert.Empty(fehler);
        }

        [Fact]
        public void Fehler_AMissingTemplateFileNameReportNameOrCriterionGivesItsCode()
        {
            string vorlage = Vorlage("templatereportwerhatschluesselx.xlsx");
            // Each case breaks one input and names the resulting FehlerCode and the code of the
            // single event that is raised.
            var faelle = new (string vorlage, string ziel, string name, object kriterium, DokumentenFehlercode code, int ereignis)[]
            {
                (null, Ziel(), "Bericht", new KeySchluessel(), DokumentenFehlercode.TemplateIsNull, ErrorCode.IDS_DOCUMENT_TEMPLATEFILENAME_MISSING),
                (Vorlage("fehlt.xlsx"), Ziel(), "Bericht", new KeySchluessel(), DokumentenFehlercode.TemplateIsNull, ErrorCode.IDS_DOCUMENT_TEMPLATEFILENAME_MISSING),
                (vorlage, null, "Bericht", new KeySchluessel(), DokumentenFehlercode.DestinationIsNull, ErrorCode.IDS_DOCUMENT_DESTINATIONFILENAME_MISSING),
                (vorlage, Ziel(), "", new KeySchluessel(), DokumentenFehlercode.UnknownError, ErrorCode.IDS_DOCUMENT_REPORTNAME_MISSING),
                // A criterion of another type loads no data.
                (vorlage, Ziel(), "Bericht", new KeyPerson(), DokumentenFehlercode.TabledataNull, ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_TABLE_TITEL_MISSING),
            };
            foreach (var fall in faelle)
            {
                // A fresh report and a cleared list per case leave exactly one event to check.
                var bericht = new XlsxAusgabeWerHatSchluesselX { SuchKriterium = fall.kriterium };
                fehler.Clear();
                bericht.ErrorFired += (sender, e) => fehler.Add(e);
                Assert.False(bericht.BerichtErstellen(fall.vorlage, fall.ziel, fall.name, false, false, false));
                Assert.Equal(fall.code, bericht.FehlerCode);
                Assert.Equal(fall.ereignis, fehler.Single().FehlerCode);
            }
            // No failed report may register a document set for any file in this test's folder.
            Assert.Empty(DatenbankKeyDocument.AlleKeyDocuments().Where(d => d.Filename != null && d.Filename.StartsWith(ordner)));

            // The locking plan sets the same codes and reports them through OnError only.
            var plan = new XlsxSchliessplan();
            // A null template gives TemplateIsNull, and in the next call an empty destination
            // gives DestinationIsNull.
            Assert.False(plan.BerichtErstellen(new KeySchliessanlage(), null, Ziel(), "Plan", false, false));
            Assert.Equal(DokumentenFehlercode.TemplateIsNull, plan.FehlerCode);
            Assert.False(plan.BerichtErstellen(new KeySchliessanlage(), Vorlage("templateschliessplan.xlsx"), "", "Plan", false, false));
            Assert.Equal(DokumentenFehlercode.DestinationIsNull, plan.FehlerCode);

            // Rows handed in with SetData are kept by the base report, which loads none itself.
            var gesetzt = new XlsXMaster();
            // The first array row becomes the title row and the second the data row, so Tabelle
            // maps "Titel" to "Wert".
            gesetzt.SetData(new[,] { { "Titel" }, { "Wert" } });
            Assert.Equal("Wert", Tabelle(Erstelle(gesetzt, "templatereportwerhatschluesselx.xlsx")).Single()["Titel"]);
        }

        [Fact]
        public void Pdf_TheReportIsAlsoWrittenAsPdfBesideTheWorkbookAndThePdfIsStored()
        {
            var person = NeuePerson();
            var zylinder = NeuerZylinder();
            Verleihe(zylinder, person, 1);

            // With the PDF flag, the PDF is written beside the workbook under the same name.
            string datei = Erstelle(new XlsxAusgabeWerHatZylinderX { SuchKriterium = zylinder }, "templatereportwerhatzylinderx.xlsx", true);

            string pdf = Path.ChangeExtension(datei, ".pdf");
            Assert.True(File.Exists(datei));
            Assert.True(File.Exists(pdf));
            // Loading the PDF with Syncfusion throws on a malformed file; Close(true) then
            // releases it.
            var dokument = new PdfLoadedDocument(pdf);
            dokument.Close(true);
            Assert.Equal(person.Adresse.Name1, Tabelle(datei).Single()["Name"]);
            // In the PDF, personnel number, Name1 and Name2 appear three spaces apart.
            Assert.Contains(person.Personalnummer + "   " + person.Adresse.Name1 + "   Max", PdfText(pdf));
            // The PDF, not the workbook, is uploaded and registered.
            Assert.Contains(DatenbankKeyDocument.AlleKeyDocuments(), d => d.Filename == pdf && !string.IsNullOrEmpty(d.Uploadid));
            Assert.Empty(fehler);
        }
    }

    /// <summary>
    /// Templates and loans for the tests of Abfragen.
    /// </summary>
    internal static class AbfragenDaten
    {
        /// <summary>
        /// A fixed UTC date keeps the expected date strings and due dates the same on every run.
        /// </summary>
        internal static readonly DateTime Heute = new DateTime(2025, 3, 10, 9, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The template's path as BusinessVoreinstellungen.GetTemplateFolder() builds it.
        /// </summary>
        internal static string Vorlage(string name)
        {
            // Templates are expected in a "vorlagen" folder below the test binaries' base
            // directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vorlagen", name);
        }

        /// <summary>
        /// Writes a loan through the data layer, booked in the journal as Entleihe.
        /// </summary>
        internal static KeyEntleihe Verleihe(KeyCompound artikel, KeyPerson person, int anzahl)
        {
            // The item type picks both the loan type and the barcode generator.
            bool schluessel = artikel is KeySchluessel;
            var entleihe = new KeyEntleihe(schluessel ? AusleihTyp.Schluessel : AusleihTyp.Zylinder)
            {
                AusleihDatum = Heute, AusgeliehenAn = person.Id, RueckgabeDatum = Heute.AddDays(14),
                AusgeliehenerArtikel = artikel.Id, Anzahl = anzahl,
                Barcode = schluessel ? DatenbankKeyEntleihe.CreateUniqueBarcodeForSchluesselEntleihe()
                    : DatenbankKeyEntleihe.CreateUniqueBarcodeForZylinderEntleihe(),
            };
            // The loan is booked in the journal with type Entleihe.
            Assert.True(DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, false, KeyJournalTyp.Entleihe));
            return entleihe;
        }
    }
}
