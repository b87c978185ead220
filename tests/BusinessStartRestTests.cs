using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.AbfragenBerichtTests;
using static Rennorex.Schluesselverwaltung.Tests.DatenaustauschBigKeyTests;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// What the main window asks BusinessLayer for at its start (HauptFenster.Init), the journal and history
    /// reports as FunktionenAusgabe calls BusinessAusgaben, and the previous version's
    /// BigKey import through BusinessFunktionen.
    /// </summary>
    [Collection("Business")]
    public class BusinessStartRestTests : IDisposable
    {
        private const string Gui = "Rennorex.Schluesselverwaltung.Gui";

        private readonly BusinessFunktionen funktionen;
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "startrest-" + Unique());
        private readonly List<KeyErrorEventArg> fehler = new List<KeyErrorEventArg>();

        public BusinessStartRestTests(BusinessStandIn standIn)
        {
            funktionen = standIn.Funktionen;
            Directory.CreateDirectory(ordner);
        }

        public void Dispose()
        {
            Directory.Delete(ordner, true);
        }

        /// <summary>
        /// The gallery ids that a Gui Command*Framework dispatches on (TxtCommandId == "…").
        /// </summary>
        private static string[] Verteilt(string datei)
        {
            var wurzel = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(wurzel.FullName, Gui)))
            {
                wurzel = wurzel.Parent;
            }
            string text = File.ReadAllText(Path.Combine(wurzel.FullName, Gui, "src", datei));
            return Sortiert(Regex.Matches(text, "TxtCommandId == \"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        private static string[] Sortiert(IEnumerable<string> ids) => ids.OrderBy(id => id, StringComparer.Ordinal).ToArray();

        private static string[] Ids(params IEnumerable<KeyGalleryListItem>[] listen) => Sortiert(listen.SelectMany(l => l).Select(i => i.TxtCommandId));

        /// <summary>
        /// HauptFenster.Init: the report, import and export galleries hold exactly the ids (letter case
        /// included) that CommandAusgaben/Import/ExportFramework dispatch on, 32/11/11; the window title
        /// is the object edition's program name with no customer suffix; the licence is the free edition;
        /// the user context is the data layer's; BusinessDbLess round-trips a barcode with the keys the
        /// start read and forwards a barcode failure (no IV) to its ErrorFired.
        /// </summary>
        [Fact]
        public void Hauptfenster_GalerienTitelLizenzUndBarcodesAusDemStart()
        {
            if (!UriParser.IsKnownScheme("pack"))
            {
                // Registered by WPF in the program; the gallery items carry pack:// image addresses.
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority | GenericUriParserOptions.AllowEmptyAuthority), "pack", -1);
            }
            var berichte = Ids(BusinessFunktionen.ReportSchluesselListenWerte(), BusinessFunktionen.ReportCylinderListenWerte(),
                BusinessFunktionen.ReportOtherListenWerte(), BusinessFunktionen.ReportSchliessplanWerte());
            Assert.Equal(32, berichte.Length);
            Assert.Equal(Verteilt("CommandAusgabenFramework.cs"), berichte);
            Assert.Equal(11, BusinessFunktionen.ImportListenWerte().Count);
            Assert.Equal(Verteilt("CommandImportFramework.cs"), Ids(BusinessFunktionen.ImportListenWerte()));
            Assert.Equal(Verteilt("CommandExportFramework.cs"), Ids(BusinessFunktionen.ExportListenWerte()));
            Assert.Equal(11, BusinessFunktionen.ExportListenWerte().Count);

            var texte = new Laden();
            Assert.Equal(texte.LokalisierterText("PrgNameObjekt"), BusinessFunktionen.ProgrammTitle);
            Assert.Equal("", BusinessFunktionen.GetMatrix().CurrentCustomer);
            Assert.Equal(texte.LokalisierterText("XFREE"), BusinessFunktionen.Details.LicenseVersion);
            Assert.Same(DatenbankKeyUser.CurrentUser, BusinessFunktionen.GetUserDetails());

            var dbLess = new BusinessDbLess();
            var gemeldet = new List<(object, int)>();
            dbLess.ErrorFired += (sender, e) => gemeldet.Add((sender, e.FehlerCode));
            string barcode = "KY" + Unique();
            string verschluesselt = dbLess.EncryptBarcode(barcode);
            Assert.NotEqual(barcode, verschluesselt);
            Assert.Equal(barcode, dbLess.DecryptBarCode(verschluesselt));
            Assert.Empty(gemeldet);

            byte[] iv = BaseSingle.GetBarCodeIV();
            BaseSingle.SetBarCodeIV(Array.Empty<byte>());
            try
            {
                Assert.Null(dbLess.EncryptBarcode(barcode));
            }
            finally
            {
                BaseSingle.SetBarCodeIV(iv);
            }
            Assert.Equal(new[] { ((object)dbLess, 1463) }, gemeldet);
        }

        /// <summary>
        /// K1, K2, K4: a key created and changed as FunktionenSchluessel does (with history) and lent
        /// through BusinessFunktionen; the key's and the person's journal and the key's history, written
        /// by BusinessAusgaben as the main window's menus call it, hold those entries under the title
        /// FunktionenAusgabe builds; the global journal and history hold them as well.
        /// </summary>
        [Fact]
        public void JournalUndHistorie_EinesSchluesselsUndAlleEnthaltenSeineBuchungenUndAenderungen()
        {
            var ausgaben = new BusinessAusgaben();
            ausgaben.ErrorFired += (sender, e) => fehler.Add(e);
            var person = BusinessPerson.NeuePerson();
            (person.Anrede, person.Adresse.Name1) = ("Herr", "Muster " + Unique());
            Assert.True(BusinessPerson.SchreibeDatensatz(person, false));
            var neu = BusinessSchluessel.NeueSchluessel();
            var schluessel = PropertyHelper.Clone(neu);
            (schluessel.Bezeichnung, schluessel.Bestand, schluessel.Ausleihbar) = ("Schluessel " + Unique(), 5, true);
            Assert.True(BusinessSchluessel.SchreibeDatensatz(schluessel, false));
            Assert.True(BusinessSchluessel.ErstelleDatensatzHistorie(neu, schluessel, KeyEintragstyp.EintragstypNeuAnlage));
            var alt = BusinessSchluessel.LadeDatensatz(schluessel.Id);
            var geaendert = PropertyHelper.Clone(alt);
            geaendert.Bemerkung = "geaendert";
            Assert.True(BusinessSchluessel.SchreibeDatensatz(geaendert, false));
            Assert.True(BusinessSchluessel.ErstelleDatensatzHistorie(alt, geaendert, KeyEintragstyp.EintragstypVeraenderung));
            var leihe = funktionen.KonvertToKeyEntleiheInformationen(new[] { BusinessSchluessel.LadeDatensatz(schluessel.Id) }).Single();
            leihe.Anzahl = -2;
            Assert.True(funktionen.SchluesselAnMitarbeiter(leihe, person));

            string Datei() => Path.Combine(ordner, Unique() + ".xlsx");
            string journalDatei = Datei(), personDatei = Datei(), historieDatei = Datei(), alleJournal = Datei(), alleHistorie = Datei();
            ausgaben.XlsxJournalEntity(schluessel.Id, journalDatei, "Journal " + schluessel.Bezeichnung, false, false, false);
            ausgaben.XlsxJournalEntity(person.Id, personDatei, "Journal " + person.AnredeName, false, false, false);
            ausgaben.XlsxHistorieEntity(schluessel.Id, historieDatei, "Historie " + schluessel.Bezeichnung, false, false, false);
            Unbegrenzt(() =>
            {
                ausgaben.XlsxAlleJournalAusgeben(alleJournal, "Journal", false, false, false);
                ausgaben.XlsxAlleHistorieAusgeben(alleHistorie, "Historie", false, false, false);
            });
            Assert.Empty(fehler);

            using (var buch = new XLWorkbook(journalDatei))
            {
                Assert.Equal("Journal " + schluessel.Bezeichnung, buch.Worksheet(1).Cell(1, 1).GetString());
            }
            foreach (var journal in new[] { journalDatei, personDatei })
            {
                var buchung = Tabelle(journal).Single();
                Assert.Equal(new[] { person.Adresse.Name1, schluessel.Bezeichnung, "Entleihe", "2" },
                    new[] { buchung["Person"], buchung["Schlüssel/Zylinder"], buchung["Tätigkeit"], buchung["Anzahl"] });
            }
            var historie = Tabelle(historieDatei);
            Assert.Equal(new[] { KeyEintragstyp.EintragstypNeuAnlage, KeyEintragstyp.EintragstypVeraenderung, KeyEintragstyp.EintragstypAbgang }
                .Select(t => PropertyHelper.GetDescription(t)).OrderBy(t => t), historie.Select(z => z["Tätigkeit"]).OrderBy(t => t));
            Assert.All(historie, z => Assert.Equal(schluessel.Bezeichnung, z["Eintrag"]));

            Assert.Single(Tabelle(alleJournal), z => z["Person"] == person.Adresse.Name1);
            Assert.Equal(historie.Count, Tabelle(alleHistorie).Count(z => z["Eintrag"] == schluessel.Bezeichnung));
        }

        /// <summary>
        /// The previous version's BigKey import through BusinessFunktionen.DoImportFromBigKey, from the tables of
        /// DatenaustauschBigKeyTests.Tabellen: the holders, the box, the keys with their stock reduced by issued, lost
        /// and defective keys (with history, journal and external data), cylinder, door and locking system, the open
        /// loan and the return are written and linked as the data layer reads assignments (parent left, child right);
        /// the loan of an unknown key is skipped. BusinessImport writes the import's messages to a Word document in
        /// the temp folder (opening it fails here and is ignored).
        /// </summary>
        [Fact]
        public void BigKey_ImportUeberDenBusinessLayerSchreibtSaetzeUndProtokoll()
        {
            string u = Unique();
            Tabellen(ordner, u);
            var vorher = Directory.GetFiles(Path.GetTempPath(), "*.docx");

            BusinessFunktionen.DoImportFromBigKey(ordner);

            var anna = DatenbankKeyPerson.AllePersonenMit("Anna " + u).Single();
            var lager = DatenbankKeyPerson.AllePersonenMit("####Lager " + u).Single();
            var kasten = DatenbankKeySchluesselkasten.AlleSchluesselkastenMit("Kasten " + u).Single();
            var schluessel = DatenbankKeySchluessel.AlleSchluesselMit("Haupt " + u).Single();
            var zylinder = DatenbankKeyZylinder.AlleZylinderMit("Zyl " + u).Single();
            var tuer = DatenbankKeyTuer.AlleTuerenMit("Eingang " + u).Single();
            var anlage = DatenbankKeySchliessanlage.AlleSchliessanlagenMit(u).Single();
            Assert.Equal("P-1", anna.Personalnummer);
            Assert.Equal(4, schluessel.Bestand);
            Assert.Equal(2, DatenbankKeySchluessel.AlleSchluesselMit("PR-" + u).Single().Bestand);
            Assert.Equal(4, zylinder.Bestand);
            Assert.Equal("Zyl " + u, tuer.Kurzbezeichnung);

            Assert.Equal(new[] { KeyEintragstyp.EintragstypNeuAnlage, KeyEintragstyp.EintragstypRueckgabe, KeyEintragstyp.EintragstypAbgangVerloren, KeyEintragstyp.EintragstypAbgangDefekt }.OrderBy(t => t),
                DatenbankKeyHistorie.AlleHistorienMit(schluessel.Id).Select(h => h.Typ).OrderBy(t => t));
            var journal = DatenbankKeyJournal.AlleKeyJournalEinerEntity(schluessel.Id);
            Assert.Equal(new[] { (int)KeyJournalTyp.AusBigkey, (int)KeyJournalTyp.Verloren, (int)KeyJournalTyp.Defekt, (int)KeyJournalTyp.Umbuchung }.OrderBy(t => t),
                journal.Where(j => j.IntFeld5 != (int)KeyJournalTyp.Entleihe).Select(j => j.IntFeld5).OrderBy(t => t));
            var extra = DatenbankKeyExternalData.LeseExternalDataFromKeyId(schluessel.Id);
            Assert.Equal(new[] { 1, 2 }, new[] { extra.IntFeld1, extra.IntFeld2 });

            var offen = DatenbankKeyEntleihe.AlleEntleihenEinerPerson(anna.Id).Single();
            Assert.Equal((schluessel.Id, Tag, true), (offen.AusgeliehenerArtikel, offen.AusleihDatum.ToLocalTime().Date, offen.Dauerleihe));
            Assert.Empty(DatenbankKeyEntleihe.AlleEntleihenEinerPerson(lager.Id));
            var rueckgabe = DatenbankKeyRueckgabe.ListeAllerRueckgaben().Single(r => r.RueckgabeVon == lager.Id);
            Assert.Equal((schluessel.Id, Tag.AddDays(-2)), (rueckgabe.BetroffenerArtikel, rueckgabe.RueckgabeDatum.ToLocalTime().Date));

            var links = DatenbankKeyZuordnung.AlleZuordnungenMit(schluessel.Id).Concat(DatenbankKeyZuordnung.AlleZuordnungenMit(zylinder.Id))
                .Select(z => ((KeyMatrix)z.Zuordnung, z.LinkerWert, z.RechterWert)).Distinct().OrderBy(z => z.ToString());
            Assert.Equal(new[]
            {
                (KeyMatrix.SchluesselSchluesselkasten, kasten.Id, schluessel.Id), (KeyMatrix.Schliessplan, zylinder.Id, schluessel.Id),
                (KeyMatrix.SchluesselSchliessanlage, anlage.Id, schluessel.Id), (KeyMatrix.ZylinderTuer, tuer.Id, zylinder.Id),
                (KeyMatrix.ZylinderSchliessanlage, anlage.Id, zylinder.Id),
            }.OrderBy(z => z.ToString()), links);

            // Named by a bare Guid, unlike the receipts ("reportid###Guid.docx") other tests leave there.
            string protokoll = Directory.GetFiles(Path.GetTempPath(), "*.docx").Except(vorher)
                .Single(datei => Guid.TryParse(Path.GetFileNameWithoutExtension(datei), out _));
            try
            {
                using (var docx = ZipFile.OpenRead(protokoll))
                using (var text = new StreamReader(docx.GetEntry("word/document.xml").Open()))
                {
                    string xml = text.ReadToEnd();
                    Assert.Contains("Starting Import form Bigkey project", xml);
                    // SyncIds are the run's token and the record number.
                    string token = anna.SyncId.Substring(0, anna.SyncId.Length - 1);
                    Assert.Contains("Keinen Schlüssel mit ID " + token + "99gefunden", xml);
                    Assert.All(new[] { "Error", "Cannot", "Catched", "Fehler" }, fehlertext => Assert.DoesNotContain(fehlertext, xml));
                }
            }
            finally
            {
                File.Delete(protokoll);
            }
        }
    }
}
