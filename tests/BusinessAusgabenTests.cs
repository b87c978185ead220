using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ClosedXML.Excel;
using Rennorex.Schluesselverwaltung.Abfragen;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.BusinessLayer.Graph;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.AbfragenBerichtTests;
using static Rennorex.Schluesselverwaltung.Tests.DatenaustauschZipTests;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Reports, CSV export and import, statistics, overview graphs, the migration snapshot and the
    /// previous version's import, each called through BusinessLayer as the GUI's Funktionen* classes call it.
    /// The free edition's cap of 15 records is lifted where a report lists whole tables, as the demo data fill it.
    /// </summary>
    [Collection("Business")]
    public class BusinessAusgabenTests : IDisposable
    {
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "ausgaben-" + Unique());

        public BusinessAusgabenTests(BusinessStandIn standIn)
        {
            Directory.CreateDirectory(ordner);
        }

        public void Dispose()
        {
            Directory.Delete(ordner, true);
        }

        private string Datei(string endung) => Path.Combine(ordner, Unique() + endung);

        private static KeySchluessel Schluessel(int bestand = 2)
        {
            var schluessel = BusinessSchluessel.NeueSchluessel();
            (schluessel.Bezeichnung, schluessel.Nummer, schluessel.Bestand, schluessel.Ausleihbar) = ("Schluessel " + Unique(), "N-" + Unique(), bestand, true);
            Assert.True(BusinessSchluessel.SchreibeDatensatz(schluessel, true));
            return schluessel;
        }

        private static KeyZylinder Zylinder(int bestand = 2)
        {
            var zylinder = BusinessZylinder.NeueZylinder();
            (zylinder.Bezeichnung, zylinder.Typ, zylinder.Bestand) = ("Zylinder " + Unique(), "Doppel", bestand);
            Assert.True(BusinessZylinder.SchreibeDatensatz(zylinder, true));
            return zylinder;
        }

        private static KeySchliessanlage Schliessanlage()
        {
            var anlage = BusinessSchliessanlage.NeueSchliessanlage();
            anlage.Bezeichnung = "Anlage " + Unique();
            Assert.True(BusinessSchliessanlage.SchreibeDatensatz(anlage, true));
            return anlage;
        }

        /// <summary>
        /// D: the key list and the Schliessplan as FunktionenAusgabe writes them, both also as PDF
        /// ("Berichte als PDF"): the workbook and the PDF list the new key with its cabinet, the plan marks the key
        /// under its cylinder, holds their ids in its hidden first row and column and is stored as a document.
        /// </summary>
        [Fact]
        public void Bericht_KeyListAndLockingPlanAreWrittenWithTheirRecords()
        {
            var anlage = Schliessanlage();
            var schluessel = Schluessel(4);
            var zylinder = Zylinder();
            var kasten = BusinessSchluesselkasten.NeueSchluesselkasten();
            kasten.Bezeichnung = "Kasten " + Unique();
            Assert.True(BusinessSchluesselkasten.SchreibeDatensatz(kasten, true));
            Assert.True(BusinessSchluessel.EinemSchluesselkastenZuordnen(schluessel, kasten));
            Assert.True(BusinessFunktionen.SchluesselEinerSchliessanlageZuordnen(schluessel, anlage));
            Assert.True(BusinessFunktionen.ZylinderEinerSchliessanlageZuordnen(zylinder, anlage));
            Assert.True(BusinessFunktionen.SchluesselEinemZylinderZuordnen(schluessel, zylinder));
            var ausgaben = new BusinessAusgaben();
            var fehler = new List<object>();
            ausgaben.ErrorFired += (sender, e) => fehler.Add(e);
            ausgaben.OnError += (sender, e) => fehler.Add(e);
            string liste = Datei(".xlsx"), plan = Datei(".xlsx");

            Unbegrenzt(() => ausgaben.XlsxAlleSchluesselAusgeben(liste, "Alle Schlüssel", false, false, true));
            ausgaben.XlsxSchliessplanEinerSchließanlage(anlage, plan, "Schliessplan " + anlage.Bezeichnung, false, false, true);

            var zeile = Tabelle(liste).Single(z => z["Bezeichnung"] == schluessel.Bezeichnung);
            Assert.Equal(new[] { schluessel.Nummer, "4", kasten.Bezeichnung }, new[] { zeile["Nummer"], zeile["Bestand"], zeile["Schlüsselkasten"] });
            Assert.Contains(schluessel.Bezeichnung, PdfText(Path.ChangeExtension(liste, ".pdf")));
            using (var buch = new XLWorkbook(plan))
            {
                var blatt = buch.Worksheet(1);
                Assert.Equal(new[] { "Schliessplan " + anlage.Bezeichnung, zylinder.Bezeichnung, schluessel.Bezeichnung, "X" },
                    new[] { blatt.Cell(1, 1).GetString(), blatt.Cell(2, 3).GetString(), blatt.Cell(3, 2).GetString(), blatt.Cell(3, 3).GetString() });
                // The hidden first row and column hold the ids the plan is mapped back with.
                Assert.Equal(new[] { zylinder.Id, schluessel.Id }, new[] { blatt.Cell(1, 3).GetString(), blatt.Cell(3, 1).GetString() });
            }
            Assert.Contains(DatenbankKeyDocument.AlleKeyDocuments(), d => d.Filename == plan && !string.IsNullOrEmpty(d.Uploadid));
            Assert.Contains(zylinder.Bezeichnung, PdfText(Path.ChangeExtension(plan, ".pdf")));
            Assert.Empty(fehler);
        }

        /// <summary>
        /// D: the lists of all key groups and all key cabinets, which the Berichte tab's own buttons
        /// write, each hold the new record.
        /// </summary>
        [Fact]
        public void Bericht_KeyGroupAndKeyCabinetListsHoldTheirRecords()
        {
            var gruppe = BusinessSchluesselgruppe.NeueSchluesselgruppe();
            gruppe.Bezeichnung = "Gruppe " + Unique();
            Assert.True(BusinessSchluesselgruppe.SchreibeDatensatz(gruppe, true));
            var kasten = BusinessSchluesselkasten.NeueSchluesselkasten();
            kasten.Bezeichnung = "Kasten " + Unique();
            Assert.True(BusinessSchluesselkasten.SchreibeDatensatz(kasten, true));
            var ausgaben = new BusinessAusgaben();
            var fehler = new List<object>();
            ausgaben.ErrorFired += (sender, e) => fehler.Add(e);
            string gruppen = Datei(".xlsx"), kaesten = Datei(".xlsx");

            Unbegrenzt(() => ausgaben.XlsxAlleSchluesselgruppenAusgeben(gruppen, "Alle Schlüsselgruppen", false, false, false));
            Unbegrenzt(() => ausgaben.XlsxAlleSchluesselkastenAusgeben(kaesten, "Alle Schlüsselkästen", false, false, false));

            Assert.Contains(Tabelle(gruppen), z => z.ContainsValue(gruppe.Bezeichnung));
            Assert.Contains(Tabelle(kaesten), z => z.ContainsValue(kasten.Bezeichnung));
            Assert.Empty(fehler);
        }

        /// <summary>
        /// D errors: a report that fails reaches the caller through BusinessAusgaben, the lists through
        /// ErrorFired with the facade as sender, the Schliessplan through OnError only; no file is written.
        /// </summary>
        [Fact]
        public void Bericht_FailuresArriveOnErrorFiredOrForThePlanOnOnError()
        {
            var ausgaben = new BusinessAusgaben();
            var gefeuert = new List<(object, KeyErrorEventArg)>();
            var onError = new List<FehlerEventArgs>();
            ausgaben.ErrorFired += (sender, e) => gefeuert.Add((sender, e));
            ausgaben.OnError += (sender, e) => onError.Add(e);

            ausgaben.XlsxAlleSchluesselAusgeben(null, "Alle Schlüssel", false, false, false);
            Assert.Same(ausgaben, gefeuert.Single().Item1);
            Assert.Equal(ErrorCode.IDS_DOCUMENT_DESTINATIONFILENAME_MISSING, gefeuert.Single().Item2.FehlerCode);
            Assert.Empty(onError);

            gefeuert.Clear();
            ausgaben.XlsxSchliessplanEinerSchließanlage(Schliessanlage(), "", "Plan", false, false, false);
            Assert.Single(onError);
            Assert.Empty(gefeuert);
            Assert.Empty(Directory.GetFiles(ordner));
        }

        /// <summary>
        /// E: persons exported through BusinessFunktionen.ExportAllePersonenCsv and the file imported
        /// back through ImportPersonenCsv: every exported row is saved again as a new record with the
        /// same fields; keys likewise through ExportAlleSchluesselCsv and ImportSchluesselCsv.
        /// </summary>
        [Fact]
        public void Csv_ExportedPersonsAndKeysAreImportedBackAsNewRecords()
        {
            var person = BusinessPerson.NeuePerson();
            (person.Anrede, person.Personalnummer, person.Abteilung, person.Email) = ("Frau", "P-" + Unique(), "Technik", "a@b.de");
            (person.Adresse.Name1, person.Adresse.Name2, person.Adresse.Ort) = ("Muster " + Unique(), "Erika", "Ulm");
            Assert.True(BusinessPerson.SchreibeDatensatz(person, true));
            var schluessel = Schluessel(3);
            var funktionen = new BusinessFunktionen();
            string personen = Datei(".csv"), schluesselDatei = Datei(".csv");

            Unbegrenzt(() =>
            {
                var vorher = DatenbankKeyPerson.ListeAllerPersonen().Select(p => p.Id).ToList();
                Assert.True(funktionen.ExportAllePersonenCsv(personen).Result);
                var details = funktionen.ImportPersonenCsv(personen).Result;
                var neu = DatenbankKeyPerson.ListeAllerPersonen().Where(p => !vorher.Contains(p.Id)).ToList();
                Assert.Equal((vorher.Count, vorher.Count), (details.AnzahlBearbeitet, details.AnzahlGesamt));
                Assert.Equal(vorher.Count, neu.Count);
                // Appended: the exported records stay.
                Assert.NotNull(DatenbankKeyPerson.LesePerson(person.Id));
                Func<KeyPerson, string> felder = p => string.Join("|", p.Anrede, p.Adresse.Name1, p.Adresse.Name2, p.Abteilung, p.Email, p.Adresse.Ort);
                Assert.Equal(felder(person), felder(neu.Single(p => p.Personalnummer == person.Personalnummer)));
                neu.ForEach(p => Assert.True(BusinessPerson.LoescheDatensatz(p)));

                var alteSchluessel = DatenbankKeySchluessel.ListeAllerSchluessel().Select(s => s.Id).ToList();
                Assert.True(funktionen.ExportAlleSchluesselCsv(schluesselDatei).Result);
                Assert.Equal(alteSchluessel.Count, funktionen.ImportSchluesselCsv(schluesselDatei).Result);
                var neueSchluessel = DatenbankKeySchluessel.ListeAllerSchluessel().Where(s => !alteSchluessel.Contains(s.Id)).ToList();
                var kopie = neueSchluessel.Single(s => s.Bezeichnung == schluessel.Bezeichnung);
                Assert.Equal((schluessel.Nummer, 3), (kopie.Nummer, kopie.Bestand));
                Assert.NotNull(DatenbankKeySchluessel.LeseSchluessel(schluessel.Id));
                neueSchluessel.ForEach(s => Assert.True(BusinessSchluessel.LoescheDatensatz(s)));
            });
        }

        /// <summary>
        /// F: the three statistics of BusinessStatistik count the tables as they are, keys and cylinders
        /// split by zero stock.
        /// </summary>
        [Fact]
        public void Statistik_CountsMatchTheDatabase()
        {
            Schluessel(0);
            Schluessel(5);
            Zylinder(0);
            var statistik = new BusinessStatistik();
            Func<StatistikTask, Dictionary<string, long>> werte = t =>
            {
                Assert.True(t.Result);
                return t.OwnStatistik.BargraphDaten.ToDictionary(d => d.Key, d => d.Value);
            };

            Unbegrenzt(() =>
            {
                var alle = werte(statistik.GetTaskDatenCountAllDataSets.Result);
                var schluessel = werte(statistik.GetTaskDatenCountKeys.Result);
                var zylinder = werte(statistik.GetTaskDatenCountCylinder.Result);
                var alleSchluessel = DatenbankKeySchluessel.ListeAllerSchluessel();
                var alleZylinder = DatenbankKeyZylinder.ListeAllerZylinder();

                Assert.Equal(alleSchluessel.Count, alle["StatistikSumAllKeySchluessel"]);
                Assert.Equal(alleZylinder.Count, alle["StatistikSumAllKeyZylinder"]);
                Assert.Equal(DatenbankKeyPerson.ListeAllerPersonen().Count, alle["StatistikSumAllKeyPersonen"]);
                Assert.Equal(DatenbankKeySchliessanlage.ListeAllerSchliessanlagen().Count, alle["StatistikSumAllKeySchliessanlagen"]);
                Assert.Equal(DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten().Count, alle["StatistikSumAllKeySchluesselkasten"]);
                Assert.Equal(KeyMainVorgaben.HasObjektFeatures, alle.ContainsKey("StatistikSumAllKeyTueren"));
                Assert.Equal(alleSchluessel.Count(s => s.Bestand == 0), schluessel["StatistikSumAllKeyNullBestand"]);
                Assert.Equal(alleSchluessel.Count(s => s.Bestand != 0), schluessel["StatistikSumAllKeys"]);
                Assert.Equal(alleZylinder.Count(z => z.Bestand == 0), zylinder["StatistikSumAllCylinderNullBestand"]);
                Assert.Equal(alleZylinder.Count(z => z.Bestand != 0), zylinder["StatistikSumAllCylinder"]);
            });
        }

        /// <summary>
        /// G: after keys are assigned to a locking system and a cylinder to a door, BusinessUebersicht's
        /// graphs hold the parent, one vertex per assigned child and one edge from the parent to each;
        /// a parent with nothing assigned gives only its own vertex.
        /// </summary>
        [Fact]
        public void Uebersicht_TheGraphLinksTheParentToEachAssignedChild()
        {
            var anlage = Schliessanlage();
            var schluessel = new[] { Schluessel(), Schluessel() };
            var zylinder = Zylinder();
            var tuer = BusinessTuer.NeueTuer();
            (tuer.Bezeichnung, tuer.Kurzbezeichnung) = ("Tuer " + Unique(), "T");
            Assert.True(BusinessTuer.SchreibeDatensatz(tuer, true));
            // A key of no locking system is listed unchecked and stays out of the graph.
            Schluessel();
            foreach (var s in schluessel)
            {
                Assert.True(BusinessFunktionen.SchluesselEinerSchliessanlageZuordnen(s, anlage));
            }
            Assert.True(BusinessFunktionen.ZylinderEinerTuerZuordnen(zylinder, tuer));
            var uebersicht = new BusinessUebersicht();
            Func<System.Threading.Tasks.Task<UebersichtTask>, BusinessGraph> graph = t =>
            {
                Assert.True(t.Result.Result);
                return (BusinessGraph)t.Result.OwnGraph;
            };

            Unbegrenzt(() =>
            {
                var schluesselGraph = graph(uebersicht.GraphSchluesselSchliessanlage(anlage));
                var tuerGraph = graph(uebersicht.GraphZylinderTuer(tuer));
                var leer = graph(uebersicht.GraphZylinderSchliessanlage(anlage));

                Assert.Equal("TitleGraphSchluesselEinerSchliessanlage", schluesselGraph.Title);
                Assert.Equal((anlage.Id, 3), (schluesselGraph.Vertices.First().Id, schluesselGraph.VertexCount));
                Assert.Equal(schluessel.Select(s => s.Id).OrderBy(i => i), schluesselGraph.Edges.Select(e => e.Target.Id).OrderBy(i => i));
                Assert.All(schluesselGraph.Edges, e => Assert.Equal((anlage.Id, $"{anlage.Id}-{e.Target.Id} Connected"), (e.Source.Id, e.Id)));
                Assert.Equal(new[] { tuer.Id, zylinder.Id }, tuerGraph.Vertices.Select(v => v.Id));
                Assert.Equal((tuer.Id, zylinder.Id), (tuerGraph.Edges.Single().Source.Id, tuerGraph.Edges.Single().Target.Id));
                Assert.Equal(new[] { anlage.Id }, leer.Vertices.Select(v => v.Id));
                Assert.Equal(0, leer.EdgeCount);
            });
        }

        /// <summary>
        /// E-mig: StartMigration writes the snapshot with every person and key, which a verify-only load
        /// counts as the tables hold them; a path that cannot be written gives false and a "Migration" error.
        /// </summary>
        [Fact]
        public void Migration_TheSnapshotHoldsTheTablesAndAFailureIsReported()
        {
            var schluessel = Schluessel();
            var funktionen = new BusinessFunktionen();
            var fehler = new List<FehlerEventArgs>();
            funktionen.FehlerFired += (sender, e) => fehler.Add(e);
            string datei = Datei(".mig");

            Unbegrenzt(() =>
            {
                Assert.True(funktionen.StartMigration(datei));
                var pruefen = new DoSnapshot();
                Assert.True(pruefen.LoadZipFile(datei, true));
                Assert.Equal(DatenbankKeyPerson.ListeAllerPersonen().Count, pruefen.InsertInfo.AnzahlPersonen);
                Assert.Equal(DatenbankKeySchluessel.ListeAllerSchluessel().Count, pruefen.InsertInfo.AnzahlSchluessel);
            });
            using (var zip = ZipFile.OpenRead(datei))
            using (var leser = new StreamReader(zip.GetEntry(AltSchluessel).Open()))
            {
                Assert.Contains(schluessel.Bezeichnung, leser.ReadToEnd());
            }
            Assert.Empty(fehler);

            Assert.False(funktionen.StartMigration(Path.Combine(ordner, "fehlt", "daten.mig")));
            Assert.Equal("Migration", fehler.Single().FehlerResource);
        }

        /// <summary>
        /// E-prev: ImportListingVorherigeVersion lists the archive's known entries (not the password entry or an unknown
        /// one) and ImportPrepareVorherigeVersion imports them in the previous version's layout, reporting progress per
        /// entry through BusinessFunktionen.OnProgress: a departed person ("Y"), a row that ends after Ort, a key marked
        /// not lendable ("N") named by its number, and the key plan's assignment with its sides swapped. The import
        /// removes all assignments, so they are put back afterwards.
        /// </summary>
        [Fact]
        public void VorherigeVersion_TheListedEntriesAreImported()
        {
            const string passwort = "geheim-0815";
            string person = Unique(), kurz = Unique(), schluessel = Unique(), zuordnung = Unique();
            string datei = Zip(ordner, (PasswortEintrag, passwort), (AltPersonen, Verschluesseln(Csv(AltePerson(person), AltePerson(kurz, true)), passwort)),
                (AltSchluessel, Verschluesseln(Csv(new[] { schluessel, "N-7", "", "P7", "3", "Art", "14", "N", "Bem", "", "Typ", "", "Sfx" }), passwort)),
                (AltPersonenzuordnung, Verschluesseln(Csv(new[] { zuordnung, "rechts", "links" }), passwort)), ("unbekannt.txt", "x"));
            var funktionen = new BusinessFunktionen();
            var fehler = new List<FehlerEventArgs>();
            var fortschritt = new List<ProgressEventArgs>();
            funktionen.FehlerFired += (sender, e) => fehler.Add(e);
            funktionen.OnProgress += (sender, e) => fortschritt.Add(e);
            var zuordnungen = DatenbankKeyZuordnung.ListeAllerZuordnungen();

            try
            {
                var liste = funktionen.ImportListingVorherigeVersion(datei);
                Assert.Equal(new[] { AltPersonen, AltSchluessel, AltPersonenzuordnung }, liste.Select(c => c.Dateiname));
                Assert.True(funktionen.ImportPrepareVorherigeVersion(datei, liste).Result);

                Assert.Empty(fehler);
                Assert.Equal(liste.Select(c => c.Titel), fortschritt.Select(p => p.Modul));
                var alt = DatenbankKeyPerson.LesePerson(person);
                Assert.Equal(("Name " + person, true, new DateTime(2020, 3, 1), "DE", "sync" + person),
                    (alt.Adresse.Name1, alt.Ausgetreten, alt.Austritt.Date, alt.Adresse.Land, alt.SyncId));
                var ohneLand = DatenbankKeyPerson.LesePerson(kurz);
                Assert.Equal("Stuttgart||", string.Join("|", ohneLand.Adresse.Ort, ohneLand.Adresse.Land, ohneLand.SyncId));
                var key = DatenbankKeySchluessel.LeseSchluessel(schluessel);
                Assert.Equal(("N-7", 3, false), (key.Bezeichnung, key.Bestand, key.Ausleihbar));
                var plan = DatenbankKeyZuordnung.LeseZuordnung(zuordnung);
                Assert.Equal(((int)KeyMatrix.Schliessplan, "links", "rechts"), (plan.Zuordnung, plan.LinkerWert, plan.RechterWert));
                Assert.True(DatenbankKeyZuordnung.LoescheZuordnung(zuordnung));
            }
            finally
            {
                Assert.True(DatenbankKeyZuordnung.SchreibeZuordnungenListe(zuordnungen));
            }
            Assert.Equal(zuordnungen.Count, DatenbankKeyZuordnung.ListeAllerZuordnungen().Count);

            // An archive without its password entry is refused through FehlerFired.
            string ohnePasswort = Zip(ordner, (AltPersonen, Verschluesseln(Csv(AltePerson(Unique())), passwort)));
            Assert.False(funktionen.ImportPrepareVorherigeVersion(ohnePasswort, funktionen.ImportListingVorherigeVersion(ohnePasswort)).Result);
            Assert.Equal("EVENTTESTFEHLER", fehler.Single().FehlerResource);
        }
    }
}
