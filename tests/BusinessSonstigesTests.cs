using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Xunit;
using ZXing;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Files, barcodes, site plans, key cabinets and rights as the GUI (Gui) calls them through the
    /// business layer.
    /// </summary>
    [Collection("Business")]
    public class BusinessSonstigesTests : IDisposable
    {
        private readonly BusinessStandIn standIn;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sonstiges-" + Guid.NewGuid().ToString("N"));

        public BusinessSonstigesTests(BusinessStandIn standIn)
        {
            this.standIn = standIn;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static KeySchluessel NeuerSchluessel()
        {
            var schluessel = BusinessSchluessel.NeueSchluessel();
            schluessel.Bezeichnung = "S-" + Unique();
            Assert.True(BusinessSchluessel.SchreibeDatensatz(schluessel, false));
            return schluessel;
        }

        private string Datei(byte[] inhalt)
        {
            string datei = Path.Combine(folder, Unique() + ".pdf");
            File.WriteAllBytes(datei, inhalt);
            return datei;
        }

        private static string Lesen(Bitmap bild, BarcodeFormat format)
        {
            return new BarcodeReader { Options = { TryHarder = true, PossibleFormats = new[] { format } } }.Decode(bild)?.Text;
        }

        private static async Task<T> Sammlung<T>(Task<CollectionTask> task)
        {
            return (T)(await task).OwnCollection;
        }

        /// <summary>
        /// Attached files: files imported with their tags as FunktionenDatei.Neu builds them
        /// are listed with those tags, download with their content under their own name and are gone
        /// after the delete. An import stops at the first file that is refused (here a duplicate) and
        /// keeps the files stored before it.
        /// </summary>
        [Fact]
        public async Task Dateien_ImportedWithTagsAreListedDownloadedAndDeleted()
        {
            var inhalt = new byte[70000];
            new Random(3).NextBytes(inhalt);
            string quelle = Datei(inhalt);
            string zweite = Datei(new byte[] { 1, 2 });
            string dritte = Datei(new byte[] { 3 });
            var tags = new BsonDocumentHelper().AddTagsToBsonDocument(new BsonDocument(), "lager;plan;");
            var daten = new BusinessDaten();

            Assert.True((await standIn.Funktionen.ImportDateien(new ObservableCollection<KeyMetaFileName> { new KeyMetaFileName(quelle, tags) })).Result);
            var gespeichert = daten.ListeAllerDateien().Single(f => f.Filename == Path.GetFileName(quelle));
            Assert.Equal("lager;plan;", gespeichert.Metadata["Tags"].AsString);
            string geladen = standIn.Funktionen.DownloadFileNewPath(gespeichert);
            Assert.Equal(Path.GetFileName(quelle), Path.GetFileName(geladen));
            Assert.Equal(inhalt, File.ReadAllBytes(geladen));
            Directory.Delete(Path.GetDirectoryName(geladen), true);

            var teilweise = await standIn.Funktionen.ImportDateien(new ObservableCollection<KeyMetaFileName>
            {
                new KeyMetaFileName(zweite, new BsonDocument()), new KeyMetaFileName(quelle, tags), new KeyMetaFileName(dritte, new BsonDocument()),
            });
            Assert.False(teilweise.Result);
            Assert.Equal(DatenbankErrorClasses.FileUploadExists, teilweise.Ergebnis.FehlerCode);
            var liste = daten.ListeAllerDateien();
            Assert.Contains(liste, f => f.Filename == Path.GetFileName(zweite));
            Assert.DoesNotContain(liste, f => f.Filename == Path.GetFileName(dritte));

            var loeschen = liste.Where(f => f.Filename == Path.GetFileName(quelle) || f.Filename == Path.GetFileName(zweite)).ToList();
            Assert.True(await standIn.Funktionen.DeleteDateien(loeschen));
            Assert.DoesNotContain(daten.ListeAllerDateien(), f => loeschen.Any(l => l.FileId == f.FileId));
            Assert.Null(standIn.Funktionen.ImportDateien(null));
            Assert.Null(standIn.Funktionen.DeleteDateien(null));
            Assert.Empty(standIn.Fehler);
        }

        /// <summary>
        /// The barcode window (FrmBarcodeNew) for a key: no barcode yet, then the saved one is found
        /// for the key, and a change saved again replaces it. Each of the four formats renders the
        /// text so that a reader reads it back; text EAN-13 cannot encode gives no image, and the
        /// window then shows the embedded error image. A second record for the same key hides both.
        /// </summary>
        [Fact]
        public void Barcode_IsSavedFoundForItsKeyChangedAndRenderedReadably()
        {
            var fehler = new List<KeyErrorEventArg>();
            var barcodes = new BusinessBarcode();
            barcodes.ErrorFired += (sender, e) => fehler.Add(e);
            var schluessel = NeuerSchluessel();

            Assert.Null(barcodes.FindeBarcodeFuerElement(schluessel.Id));
            var neu = BusinessBarcode.NeuerBarcode();
            neu.ElementId = schluessel.Id;
            neu.BarcodeTyp = 1;
            Assert.True(barcodes.SchreibeDatensatz(neu));
            var gefunden = barcodes.FindeBarcodeFuerElement(schluessel.Id);
            Assert.Equal(neu.BarcodeText, gefunden.BarcodeText);
            Assert.Equal(1, gefunden.BarcodeTyp);

            gefunden.BarcodeText = "KY" + Unique();
            gefunden.BarcodeTyp = 3;
            Assert.True(barcodes.SchreibeDatensatz(gefunden));
            var geaendert = barcodes.FindeBarcodeFuerElement(schluessel.Id);
            Assert.Equal(gefunden.BarcodeText, geaendert.BarcodeText);
            Assert.Equal(3, geaendert.BarcodeTyp);
            Assert.Empty(fehler);

            string text = geaendert.BarcodeText;
            Assert.Equal(text, Lesen(BusinessBarcode.CreateQrCode(text), BarcodeFormat.QR_CODE));
            Assert.Equal(text, Lesen(BusinessBarcode.CreateCode128(text), BarcodeFormat.CODE_128));
            Assert.Equal(text, Lesen(BusinessBarcode.CreatePdf417(text), BarcodeFormat.PDF_417));
            Assert.StartsWith(neu.BarcodeText, Lesen(BusinessBarcode.CreateEan13(neu.BarcodeText), BarcodeFormat.EAN_13));
            Assert.Null(BusinessBarcode.CreateEan13(text));
            Assert.Null(BusinessBarcode.CreateQrCode(" "));
            Assert.NotNull(BusinessBarcode.ErrorBitMap());

            Assert.True(barcodes.SchreibeDatensatz(new KeyBarcode { ElementId = schluessel.Id }));
            Assert.Null(barcodes.FindeBarcodeFuerElement(schluessel.Id));
            Assert.False(barcodes.SchreibeDatensatz(null));
        }

        /// <summary>
        /// The site-plan editor's save (LageplanZeichnen.Speichern) and the main window's load: the
        /// elements written for a plan are read back for that plan only, and a later save replaces
        /// them, so a node removed in the editor is gone.
        /// </summary>
        [Fact]
        public void Lageplan_ElementsAreSavedAndReadBackForTheirPlan()
        {
            var plan = BusinessLageplan.NeuerLageplan();
            plan.Bezeichnung = "Plan " + Unique();
            var anderer = BusinessLageplan.NeuerLageplan();
            anderer.Bezeichnung = "Plan " + Unique();
            Assert.True(BusinessLageplan.SchreibeDatensatz(plan, false));
            Assert.True(BusinessLageplan.SchreibeDatensatz(anderer, false));
            string tuer = Unique(), schluessel = Unique();

            Func<KeyLageplan, string[], KeyLageplanElementCollection> elemente = (lageplan, ids) => new KeyLageplanElementCollection(ids.Select((id, i) =>
                new KeyLageplanElement { Element = id, Lageplan = lageplan.Id, EntityTyp = (int)KeyEntityTyp.KeyTuer, OffsetX = 120 + i, OffsetY = 80, Angle = 90, UnitHeight = 40, UnitWidth = 60 }));
            Assert.True(BusinessFunktionen.SchreibeLageplanElementeListe(elemente(plan, new[] { tuer, schluessel }), plan.Id));
            Assert.True(BusinessLageplan.SchreibeDatensatz(plan, false));
            Assert.True(BusinessFunktionen.SchreibeLageplanElementeListe(elemente(anderer, new[] { Unique() }), anderer.Id));

            var gelesen = BusinessFunktionen.LageplanElementeEinesLageplans(plan.Id);
            Assert.Equal(new[] { tuer, schluessel }, gelesen.Select(e => e.Element).OrderBy(e => e == schluessel));
            var erstes = gelesen.Single(e => e.Element == tuer);
            Assert.Equal(new[] { 120.0, 80, 90, 40, 60 }, new[] { erstes.OffsetX, erstes.OffsetY, erstes.Angle, erstes.UnitHeight, erstes.UnitWidth });
            Assert.Equal(plan.Bezeichnung, BusinessLageplan.LadeDatensatz(plan.Id).Bezeichnung);
            // The elements as read, with their ids, are saved again whole.
            Assert.True(BusinessFunktionen.SchreibeLageplanElementeListe(gelesen, plan.Id));
            Assert.Equal(2, BusinessFunktionen.LageplanElementeEinesLageplans(plan.Id).Count);

            Assert.True(BusinessFunktionen.SchreibeLageplanElementeListe(elemente(plan, new[] { schluessel }), plan.Id));
            Assert.Equal(schluessel, BusinessFunktionen.LageplanElementeEinesLageplans(plan.Id).Single().Element);
            Assert.Single(BusinessFunktionen.LageplanElementeEinesLageplans(anderer.Id));
        }

        /// <summary>
        /// The hook editor and the graphical assignment: a new cabinet has no hooks, the
        /// layouts that the start wrote come through BusinessDaten, the hooks
        /// generated from a layout are stored and replaced by a later save, and a key of the cabinet
        /// goes onto one hook of that cabinet only. Deleting the cabinet deletes its hooks.
        /// </summary>
        [Fact]
        public async Task Schluesselkasten_HooksFromALayoutAreStoredAndAKeyIsHungOnOne()
        {
            var kasten = BusinessSchluesselkasten.NeueSchluesselkasten();
            kasten.Bezeichnung = "Kasten " + Unique();
            Assert.True(BusinessSchluesselkasten.SchreibeDatensatz(kasten, false));
            Assert.Empty(BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(kasten.Id));

            // The start wrote the layouts that the hook editor offers.
            var layouts = await Sammlung<ICollection<SchluesselkastenDaten>>(new BusinessDaten().GetTaskDatenSchluesselkastenDefinitionen());
            Assert.Equal(7, layouts.Count);
            var layout = layouts.OrderBy(d => d.AnzahlSeiten).First();

            // Hook numbers as SchluesselkastenWindow.GenerateEmptyCabinet counts them.
            int anzahl = layout.HakenProReihe * layout.ReihenProSeite * layout.AnzahlSeiten;
            Func<int, KeyKastenHakenCollection> haken = n => new KeyKastenHakenCollection(Enumerable.Range(0, n).Select(i =>
                new KeyKastenHaken { IdSchluesselkasten = kasten.Id, HakenId = "H" + i, HakenNummer = layout.ErsteHakenNummer + i * layout.HakenErhoehen, Template = "SchluesselHaken" }));
            Assert.True(BusinessSchluesselkasten.SchreibeKastenHakenListe(haken(anzahl), kasten.Id));
            Assert.Equal(anzahl, BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(kasten.Id).Count);
            Assert.True(BusinessSchluesselkasten.SchreibeKastenHakenListe(haken(3), kasten.Id));
            Assert.Equal(new[] { 1, 2, 3 }, BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(kasten.Id).Select(h => h.HakenNummer).OrderBy(n => n));

            var schluessel = NeuerSchluessel();
            Assert.True(BusinessSchluessel.EinemSchluesselkastenZuordnen(schluessel, kasten));
            var angeboten = await Sammlung<IEnumerable<KeySchluesselPlus>>(new BusinessDaten().GetTaskDatenAlleSchluesselEinesSchluesselkastens(kasten));
            Assert.Equal(schluessel.Id, angeboten.Single().Schluessel.Id);
            Assert.True(BusinessSchluesselkasten.AssignSchluesselToHaken(kasten.Id, schluessel.Id, "H1"));
            Assert.False(BusinessSchluesselkasten.AssignSchluesselToHaken(kasten.Id, schluessel.Id, "H9"));
            Assert.False(BusinessSchluesselkasten.AssignSchluesselToHaken(Unique(), schluessel.Id, "H2"));
            var belegt = BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(kasten.Id).Where(h => !string.IsNullOrEmpty(h.SchluesselId));
            Assert.Equal("H1", belegt.Single(h => h.SchluesselId == schluessel.Id).HakenId);

            Assert.True(BusinessSchluesselkasten.LoescheDatensatz(kasten));
            Assert.Empty(BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(kasten.Id));
        }

        /// <summary>
        /// A GUI action's CanExecute (here the file import, PRGRIGHTDATEIMPORTIEREN) asks
        /// BusinessFunktionen.UserHasRight about the user the start put in the business layer: once
        /// that user's right is withdrawn the action is refused, and it is refused too while the
        /// action's own busy flag is down.
        /// </summary>
        [Fact]
        public void Rechte_AnActionIsRefusedToTheCurrentUserWithoutItsRight()
        {
            var rechte = BusinessFunktionen.GetUserDetails().CurrentUser.ProgramRights;
            string recht = PrgRightsConsts.PRGRIGHTDATEIMPORTIEREN;
            Assert.True(BusinessFunktionen.UserHasRight(true, recht));
            Assert.False(BusinessFunktionen.UserHasRight(false, recht));
            try
            {
                rechte[recht] = "NO";
                Assert.False(BusinessFunktionen.UserHasRight(true, recht));
                Assert.False(BusinessFunktionen.UserHasRight(recht));
            }
            finally
            {
                rechte[recht] = "YES";
            }
        }
    }
}
