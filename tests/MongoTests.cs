using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    [Collection("Mongo")]
    public class MongoTests : IDisposable
    {
        private readonly MongoStandIn standIn;
        private readonly List<KeyErrorEventArg> errors = new List<KeyErrorEventArg>();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mongotest-" + Guid.NewGuid().ToString("N"));

        public MongoTests(MongoStandIn standIn)
        {
            this.standIn = standIn;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private void Fehler(object sender, KeyErrorEventArg e)
        {
            errors.Add(e);
        }

        [Fact]
        public void Anlage_IsWrittenReadChangedFoundCountedAndDeleted()
        {
            var db = new MongoKeyAnlage();
            db.ErrorFired += Fehler;
            string name = Unique();
            long vorher = db.CountAllKeyAnlage();
            var anlage = new KeyAnlage { Bezeichnung = name };
            anlage.Adresse.Ort = "Bad " + name;

            db.SchreibeKeyAnlage(anlage, false);
            var gelesen = db.LeseKeyAnlage(anlage.Id);
            Assert.Equal(name, gelesen.Bezeichnung);
            Assert.Equal(vorher + 1, db.CountAllKeyAnlage());

            gelesen.Bezeichnung = name + " neu";
            db.SchreibeKeyAnlage(gelesen, false);
            Assert.Equal(name + " neu", db.LeseKeyAnlage(anlage.Id).Bezeichnung);
            // The search text holds a space, which the driver escapes inside the pattern.
            Assert.Equal(anlage.Id, db.AlleAnlagenMit("d " + name).Single().Id);
            Assert.Empty(db.AlleAnlagenMit(name + "x"));

            db.LoescheKeyAnlage(anlage.Id);
            Assert.Null(db.LeseKeyAnlage(anlage.Id));
            Assert.Equal(vorher, db.CountAllKeyAnlage());
            Assert.Empty(errors);
        }

        [Fact]
        public void Search_FindsPersonsAndCabinetsByFieldsOfTheirNestedAddresses()
        {
            var personen = new MongoKeyPerson();
            var kaesten = new MongoKeySchluesselkasten();
            personen.ErrorFired += Fehler;
            kaesten.ErrorFired += Fehler;
            string name = Unique();
            var person = new KeyPerson { Abteilung = "Technik" };
            person.Adresse.Postleitzahl = name;
            var kasten = new KeySchluesselkasten { Bezeichnung = "Kasten" };
            kasten.Verantwortlich.Adresse.Name1 = "Frau " + name;

            personen.SchreibeKeyPerson(person, true);
            kaesten.SchreibeKeySchluesselkasten(kasten, true);

            Assert.Equal(person.Id, personen.AllePersonenMit(name).Single().Id);
            Assert.Equal(kasten.Id, kaesten.AlleSchluesselkastenMit(name).Single().Id);
            Assert.Empty(kaesten.AlleSchluesselkastenMit(name.ToUpperInvariant() + "Z"));
            Assert.Empty(errors);
        }

        [Fact]
        public void Schluessel_LendableOnesNeedStockAndTheServerCountsThoseWithout()
        {
            var db = new MongoKeySchluessel();
            db.ErrorFired += Fehler;
            long ohneBestand = db.CountAllKeySchluesselNullBestand();
            var mitBestand = new KeySchluessel { Bezeichnung = Unique(), Bestand = 2, Ausleihbar = true };
            var leer = new KeySchluessel { Bezeichnung = Unique(), Bestand = 0, Ausleihbar = true };

            db.SchreibeKeySchluessel(mitBestand, true);
            db.SchreibeKeySchluessel(leer, true);

            var ausleihbar = db.AlleAusleihbarenSchluessel().Select(s => s.Id).ToList();
            Assert.Contains(mitBestand.Id, ausleihbar);
            Assert.DoesNotContain(leer.Id, ausleihbar);
            Assert.Equal(ohneBestand + 1, db.CountAllKeySchluesselNullBestand());
            Assert.Empty(errors);
        }

        [Fact]
        public void Entleihe_PermanentLoansComeOldestFirstAndABarcodeFindsItsLoan()
        {
            var db = new MongoKeyEntleihe();
            db.ErrorFired += Fehler;
            db.LoescheAlleKeyEntleihe();
            string barcode = Unique();
            var neu = new KeyEntleihe(AusleihTyp.Schluessel) { Dauerleihe = true, AusleihDatum = new DateTime(2024, 5, 1) };
            var alt = new KeyEntleihe(AusleihTyp.Zylinder) { Dauerleihe = true, AusleihDatum = new DateTime(2019, 1, 2), Barcode = barcode };
            var kurz = new KeyEntleihe(AusleihTyp.Schluessel) { AusleihDatum = new DateTime(2020, 1, 1) };

            db.SchreibeKeyEntleihe(neu, true);
            db.SchreibeKeyEntleihe(alt, true);
            db.SchreibeKeyEntleihe(kurz, true);

            Assert.Equal(new[] { alt.Id, neu.Id }, db.AlleDauerEntleihen().Select(e => e.Id));
            Assert.Equal(alt.Id, db.CheckForBarcode(barcode).Single().Id);
            Assert.Equal(3, db.CountAllKeyEntleihe());
            Assert.Empty(errors);
        }

        [Fact]
        public void Zuordnung_LocksPlanIsReadFromBothSidesAndDeletedWithEitherValue()
        {
            var db = new MongoKeyZuordnung();
            db.ErrorFired += Fehler;
            var zylinder = new KeyZylinder { Id = Unique() };
            var schluessel = new KeySchluessel { Id = Unique() };
            var eintrag = new KeyZuordnung(KeyMatrix.Schliessplan) { LinkerWert = zylinder.Id, RechterWert = schluessel.Id };

            db.SchreibeKeyZuordnung(eintrag, true);

            Assert.Equal(schluessel.Id, db.SchluesselEinesZylinders(zylinder).Single().RechterWert);
            Assert.Equal(zylinder.Id, db.ZylinderEinesSchluessels(schluessel).Single().LinkerWert);
            db.LoescheKeyZuordnungenEinesSatzes(schluessel.Id);
            Assert.Empty(db.SchluesselEinesZylinders(zylinder));
            Assert.Empty(errors);
        }

        [Fact]
        public void KastenHaken_AKeyIsHungOnTheHookFoundByCabinetAndHook()
        {
            var db = new MongoKeyKastenHaken();
            db.ErrorFired += Fehler;
            string kasten = Unique();
            db.SchreibeKeyKastenHaken(new KeyKastenHaken { IdSchluesselkasten = kasten, HakenId = "H1", HakenNummer = 1 }, true);

            Assert.True(db.AendereKeyKastenHaken(kasten, "S7", "H1"));
            Assert.False(db.AendereKeyKastenHaken(kasten, "S7", "H2"));
            Assert.Equal("S7", db.LeseKeyKastenHaken(kasten, "H1").SchluesselId);
            Assert.Empty(errors);
        }

        [Fact]
        public void Buckets_StoreFindReturnAndDeleteFilesInEachBucket()
        {
            var buckets = new MongoBuckets();
            buckets.ErrorFired += Fehler;
            var inhalt = new byte[200000];
            new Random(4).NextBytes(inhalt);
            string quelle = Path.Combine(folder, "plan.pdf");
            File.WriteAllBytes(quelle, inhalt);
            var meta = new BsonDocument("Erstellt am", "heute");

            string dokument = buckets.DocumentUpload(quelle, meta);
            Assert.Equal("plan.pdf", buckets.FindFileReport(dokument).Single().Filename);
            Assert.True(buckets.DocumentDownload(dokument, Path.Combine(folder, "d.pdf")));
            Assert.Equal(inhalt, File.ReadAllBytes(Path.Combine(folder, "d.pdf")));
            buckets.RemoveDocumentBucket();
            Assert.Empty(buckets.ListDokumentBucket());

            string datei = buckets.EntityFileUpload(quelle, meta);
            Assert.Equal("heute", buckets.ListEntityBucket(null).Single(f => f.FileId == datei).Metadata["Erstellt am"]);
            Assert.True(buckets.EntityDownload(datei, Path.Combine(folder, "e.pdf")));
            Assert.Equal(inhalt, File.ReadAllBytes(Path.Combine(folder, "e.pdf")));
            buckets.DeleteFromEntityFile(datei);
            Assert.DoesNotContain(buckets.ListEntityBucket(null), f => f.FileId == datei);

            string plan = buckets.LageplanUpload("lage.png", new MemoryStream(inhalt), meta);
            Assert.Contains(buckets.FindFilebyNameLageplan(@"C:\irgendwo\lage.png"), f => f.FileId == plan);
            Assert.Equal(inhalt, buckets.LageplanFromStream(plan).ToArray());
            buckets.DeleteFromLageplan(plan);
            Assert.Empty(buckets.FindFileLageplan(plan));
            Assert.Empty(errors);
        }

        [Fact]
        public void Buckets_ADownloadTakesTheStoredExtensionAndNeverWritesOutsideTheTargetFolder()
        {
            var buckets = new MongoBuckets();
            buckets.ErrorFired += Fehler;
            string plan = buckets.LageplanUpload("../weg.png", new MemoryStream(new byte[] { 1, 2 }), new BsonDocument());
            string ziel = Path.Combine(folder, "ziel");
            Directory.CreateDirectory(ziel);

            buckets.DownloadFromLageplan(plan, Path.Combine(ziel, "plan.tmp"));
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(ziel, "plan.png")));
            Assert.Empty(errors);

            buckets.DownloadFromLageplanNewPath(plan, ziel);
            Assert.Equal(1279, errors.Single().FehlerCode);
            Assert.False(File.Exists(Path.Combine(folder, "weg.png")));
        }

        [Fact]
        public void Rights_RecordsOfAnotherMandantOrForeignGroupAreHiddenUnlessTheUserCreatedThem()
        {
            var db = new MongoKeyAnlage();
            db.ErrorFired += Fehler;
            string user = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            var fremderMandant = new KeyAnlage { Bezeichnung = Unique(), MandantId = "anderer" };
            var fremdeGruppe = new KeyAnlage { Bezeichnung = Unique(), GroupId = "andere", Creator = "jemand" };
            var eigene = new KeyAnlage { Bezeichnung = Unique(), GroupId = "andere", Creator = user };

            db.SchreibeKeyAnlage(fremderMandant, true);
            db.SchreibeKeyAnlage(fremdeGruppe, true);
            db.SchreibeKeyAnlage(eigene, true);

            var sichtbar = db.AlleKeyAnlagen().Select(a => a.Id).ToList();
            Assert.DoesNotContain(fremderMandant.Id, sichtbar);
            Assert.DoesNotContain(fremdeGruppe.Id, sichtbar);
            Assert.Contains(eigene.Id, sichtbar);
            Assert.Null(db.LeseKeyAnlage(fremderMandant.Id));
            Assert.Empty(errors);
        }

        [Fact]
        public void UserMandantAndGroup_AreFoundByTheirOwnIds()
        {
            var user = new KeyUser("Erika " + Unique());
            var mandant = new KeyMandant { Bezeichnung = "Hausverwaltung", MandantId = Unique() };
            var gruppe = new KeyGroup("Hausmeister");
            new MongoKeyUser().SchreibeKeyUser(user, true);
            new MongoKeyMandant().SchreibeKeyMandant(mandant, true);
            new MongoKeyGroup().SchreibeKeyGroup(gruppe, true);

            Assert.Equal(user.UserName, new MongoKeyUser().LeseKeyUserUserId(user.UserId).UserName);
            Assert.Equal(mandant.Id, new MongoKeyMandant().LeseKeyMandantMandantId(mandant.MandantId).Id);
            Assert.Equal(gruppe.Id, new MongoKeyGroup().LeseKeyGroupGroupId(gruppe.GroupId).Id);
        }

        [Fact]
        public void Snapshot_WritesEveryCollectionAndRestoresRecordsAndFiles()
        {
            var anlagen = new MongoKeyAnlage();
            anlagen.ErrorFired += Fehler;
            var anlage = new KeyAnlage { Bezeichnung = Unique() };
            anlagen.SchreibeKeyAnlage(anlage, true);
            var buckets = new MongoBuckets();
            string datei = buckets.LageplanUpload("lage.png", new MemoryStream(new byte[] { 7, 8, 9 }), new BsonDocument());
            var snapshot = new Collection2Json();
            snapshot.ErrorFired += Fehler;
            string zip = Path.Combine(folder, "sicherung.zip");

            Assert.True(snapshot.CreateZipFileCompleteAsync(zip, "Vor dem Umzug"));
            anlagen.LoescheKeyAnlage(anlage.Id);
            buckets.DeleteFromLageplan(datei);
            Assert.True(snapshot.LoadZipFileComplete(zip, false));

            Assert.Equal(anlage.Bezeichnung, anlagen.LeseKeyAnlage(anlage.Id).Bezeichnung);
            Assert.Equal(new byte[] { 7, 8, 9 }, new MongoBuckets().LageplanFromStream(datei).ToArray());
            using (var archiv = ZipFile.OpenRead(zip))
            {
                Assert.Contains("Vor dem Umzug", new StreamReader(archiv.GetEntry("version.yml").Open()).ReadToEnd());
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void Snapshot_AnArchiveWithAnUnreadableVersionFileIsRefused()
        {
            string zip = Path.Combine(folder, "kaputt.zip");
            using (var archiv = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archiv.CreateEntry("version.yml").Open()))
            {
                writer.Write("InfoText: [offen");
            }
            var snapshot = new Collection2Json();
            snapshot.ErrorFired += Fehler;

            Assert.False(snapshot.LoadZipFileComplete(zip, false));
            Assert.Equal((int)KeyErrorTexte.ERR_NOSNAPSHOTVERSIONFILEEXCEPTION, errors.Single().FehlerCode);
        }

        [Fact]
        public void Records_AreStillThereWithTheirValuesAfterTheStandInRestarts()
        {
            var journal = new MongoKeyJournal();
            journal.ErrorFired += Fehler;
            var eintrag = new KeyJournal { LongFeld1 = 5000000000L, DateFeld1 = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc) };
            journal.SchreibeKeyJournal(eintrag, true);

            standIn.Restart();

            var gelesen = new MongoKeyJournal().LeseKeyJournal(eintrag.Id);
            Assert.Equal(5000000000L, gelesen.LongFeld1);
            Assert.Equal(eintrag.DateFeld1, gelesen.DateFeld1.ToUniversalTime());
            Assert.Empty(errors);
        }
    }
}
