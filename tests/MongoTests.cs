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
    /// <summary>
    /// Joining the Mongo collection shares one MongoStandIn among its test classes, so the database
    /// outlives single tests and holds records written by earlier ones.
    /// </summary>
    [Collection("Mongo")]
    public class MongoTests : IDisposable
    {
        /// <summary>
        /// Filled by Fehler from the subscribed ErrorFired events; xUnit makes a new instance per
        /// test, so it starts empty.
        /// </summary>
        private readonly List<KeyErrorEventArg> errors = new List<KeyErrorEventArg>();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mongotest-" + Guid.NewGuid().ToString("N"));

        public MongoTests(MongoStandIn standIn)
        {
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
        public void Search_FindsPersonsAndCabinetsByFieldsOfTheirNestedAddresses()
        {
            var personen = new MongoKeyPerson();
            var kaesten = new MongoKeySchluesselkasten();
            personen.ErrorFired += Fehler;
            kaesten.ErrorFired += Fehler;
            string name = Unique();
            var person = new KeyPerson { Abteilung = "Technik" };
            // The search term sits only in nested address fields, the person's own and the
            // cabinet's responsible person's, so a hit shows that nested fields are searched.
            person.Adresse.Postleitzahl = name;
            var kasten = new KeySchluesselkasten { Bezeichnung = "Kasten" };
            kasten.Verantwortlich.Adresse.Name1 = "Frau " + name;

            personen.SchreibeKeyPerson(person, true);
            kaesten.SchreibeKeySchluesselkasten(kasten, true);

            Assert.Equal(person.Id, personen.AllePersonenMit(name).Single().Id);
            Assert.Equal(kasten.Id, kaesten.AlleSchluesselkastenMit(name).Single().Id);
            // A term that neither stored value contains must give no hit, so the search does not
            // simply match everything.
            Assert.Empty(kaesten.AlleSchluesselkastenMit(name.ToUpperInvariant() + "Z"));
            Assert.Empty(errors);
        }

        [Fact]
        public void Schluessel_LendableOnesNeedStockAndTheServerCountsThoseWithout()
        {
            var db = new MongoKeySchluessel();
            db.ErrorFired += Fehler;
            // Taken before writing, since the shared database may already hold keys without stock;
            // only the rise by one is checked.
            long ohneBestand = db.CountAllKeySchluesselNullBestand();
            var mitBestand = new KeySchluessel { Bezeichnung = Unique(), Bestand = 2, Ausleihbar = true };
            // Lendable but without stock: it must stay out of the lendable list and raise the
            // zero-stock count.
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
            // Clearing all loans first makes the count of 3 and the list of permanent loans exact
            // despite the shared database.
            db.LoescheAlleKeyEntleihe();
            string barcode = Unique();
            var neu = new KeyEntleihe(AusleihTyp.Schluessel) { Dauerleihe = true, AusleihDatum = new DateTime(2024, 5, 1) };
            var alt = new KeyEntleihe(AusleihTyp.Zylinder) { Dauerleihe = true, AusleihDatum = new DateTime(2019, 1, 2), Barcode = barcode };
            var kurz = new KeyEntleihe(AusleihTyp.Schluessel) { AusleihDatum = new DateTime(2020, 1, 1) };

            db.SchreibeKeyEntleihe(neu, true);
            db.SchreibeKeyEntleihe(alt, true);
            db.SchreibeKeyEntleihe(kurz, true);

            // Only the two permanent loans come back, ordered by loan date with 2019 before 2024;
            // the short loan is left out.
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
            // The cylinder id is stored as left value and the key id as right value, and each
            // side's query reads its own side.
            var eintrag = new KeyZuordnung(KeyMatrix.Schliessplan) { LinkerWert = zylinder.Id, RechterWert = schluessel.Id };

            db.SchreibeKeyZuordnung(eintrag, true);

            Assert.Equal(schluessel.Id, db.SchluesselEinesZylinders(zylinder).Single().RechterWert);
            Assert.Equal(zylinder.Id, db.ZylinderEinesSchluessels(schluessel).Single().LinkerWert);
            // Deleting by the key's id alone removes the entry, which the cylinder-side query then
            // no longer finds.
            db.LoescheKeyZuordnungenEinesSatzes(schluessel.Id);
            Assert.Empty(db.SchluesselEinesZylinders(zylinder));
            Assert.Empty(errors);
        }

        [Fact]
        public void Buckets_ADownloadTakesTheStoredExtensionAndNeverWritesOutsideTheTargetFolder()
        {
            var buckets = new MongoBuckets();
            buckets.ErrorFired += Fehler;
            // The upload name carries a parent-folder step, used below to check that a download
            // cannot leave the target folder.
            string plan = buckets.LageplanUpload("../weg.png", new MemoryStream(new byte[] { 1, 2 }), new BsonDocument());
            string ziel = Path.Combine(folder, "ziel");
            Directory.CreateDirectory(ziel);

            // The target's extension .tmp is replaced by the stored .png, so the bytes land in
            // plan.png.
            buckets.DownloadFromLageplan(plan, Path.Combine(ziel, "plan.tmp"));
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(ziel, "plan.png")));
            Assert.Empty(errors);

            buckets.DownloadFromLageplanNewPath(plan, ziel);
            // Downloading under the stored name fires exactly one error with code 1279, and no
            // file is written one level up.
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

            // Hidden are the record of another mandant and the foreign-group record created by
            // someone else; the foreign-group record the current user created stays visible.
            var sichtbar = db.AlleKeyAnlagen().Select(a => a.Id).ToList();
            Assert.DoesNotContain(fremderMandant.Id, sichtbar);
            Assert.DoesNotContain(fremdeGruppe.Id, sichtbar);
            Assert.Contains(eigene.Id, sichtbar);
            // Reading a hidden record by its id gives null.
            Assert.Null(db.LeseKeyAnlage(fremderMandant.Id));
            Assert.Empty(errors);
        }

        [Fact]
        public void UserMandantAndGroup_AreFoundByTheirOwnIds()
        {
            var user = new KeyUser("Erika " + Unique());
            var mandant = new KeyMandant { Bezeichnung = "Hausverwaltung", MandantId = Unique() };
            var gruppe = new KeyGroup("Hausmeister");
            // Each write and lookup uses a fresh data-class instance, so the lookups go through
            // the database.
            new MongoKeyUser().SchreibeKeyUser(user, true);
            new MongoKeyMandant().SchreibeKeyMandant(mandant, true);
            new MongoKeyGroup().SchreibeKeyGroup(gruppe, true);

            Assert.Equal(user.UserName, new MongoKeyUser().LeseKeyUserUserId(user.UserId).UserName);
            Assert.Equal(mandant.Id, new MongoKeyMandant().LeseKeyMandantMandantId(mandant.MandantId).Id);
            Assert.Equal(gruppe.Id, new MongoKeyGroup().LeseKeyGroupGroupId(gruppe.GroupId).Id);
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

            // The archive is refused with false and a single error carrying the
            // missing-version-file code.
            Assert.False(snapshot.LoadZipFileComplete(zip, false));
            Assert.Equal((int)KeyErrorTexte.ERR_NOSNAPSHOTVERSIONFILEEXCEPTION, errors.Single().FehlerCode);

            // A file that is not there is refused with its own code.
            errors.Clear();
            Assert.False(snapshot.LoadZipFileComplete(Path.Combine(folder, "fehlt.zip"), false));
            Assert.Equal((int)KeyErrorTexte.ERR_DATEI_NICHT_GEFUNDEN, errors.Single().FehlerCode);
        }
    }
}
