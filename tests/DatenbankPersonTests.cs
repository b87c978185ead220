/*
 * Tests people, users and rights, the loan journal, and the profile and external-data records of
 * the Datenbank layer. People are linked to objects and Anlagen through KeyZuordnung records and
 * looked up along them. New user profiles take their rights from the stored default user. The
 * journal test traces how a loan and a later loss appear in the journal report. The rights test
 * changes the shared current user's rights in place and the user test stores a default user, and
 * both put that state back before they end, since all Datenbank test classes share one database.
 */
using System;
using System.Linq;
using MongoDB.Bson;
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
    public class DatenbankPersonTests
    {
        public DatenbankPersonTests(DatenbankStandIn standIn)
        {
        }

        /// <summary>
        /// A person as FrmPerson leaves it: no salutation entered (Anrede stays null).
        /// </summary>
        private static KeyPerson NeuePerson()
        {
            var person = new KeyPerson { Abteilung = "Technik", Personalnummer = "P-" + Unique() };
            person.Adresse.Name1 = "Name " + Unique();
            // Unlike the helpers of the other classes, this one does not store the person; each
            // test writes it itself.
            return person;
        }

        [Fact]
        public void Person_OfAnAnlageAreThoseAssignedToItsObjects()
        {
            // The Anlage and the objects exist only as ids. The lookups work on assignments alone
            // and need no stored Anlage or Objekt.
            var anlage = new KeyAnlage { Id = Unique() };
            var objekt = new KeyObjekt { Id = Unique() };
            var fremdesObjekt = new KeyObjekt { Id = Unique() };
            var drin = NeuePerson();
            var draussen = NeuePerson();
            // These writes are not asserted; the lookup assertions below fail if either person was
            // not stored.
            DatenbankKeyPerson.SchreibePerson(drin, false);
            DatenbankKeyPerson.SchreibePerson(draussen, false);
            // As BusinessFunktionen (objects to an Anlage) and BusinessZuordnungen.PersonObjektZuordnen store them.
            DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(KeyMatrix.ObjektAnlage) { LinkerWert = anlage.Id, RechterWert = objekt.Id }, false);
            DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(KeyMatrix.ObjektPerson) { LinkerWert = objekt.Id, RechterWert = drin.Id }, false);
            DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(KeyMatrix.ObjektPerson) { LinkerWert = fremdesObjekt.Id, RechterWert = draussen.Id }, false);

            // The lookup follows Anlage to Objekt (ObjektAnlage, Anlage left), then Objekt to
            // person (ObjektPerson, Objekt left). Draussen is linked only to an object outside the
            // Anlage, so exactly one person is found.
            Assert.Equal(drin.Id, DatenbankKeyPerson.AllePersonenEinerAnlage(anlage).Single().Id);
            Assert.Equal(drin.Id, DatenbankKeyPerson.AllePersonEinesObjekts(objekt).Single().Id);

            // Deleting a person takes its assignments with it.
            Assert.True(DatenbankKeyPerson.LoeschePerson(drin.Id));
            Assert.True(DatenbankKeyPerson.LoeschePerson(draussen.Id));
            Assert.Empty(DatenbankKeyPerson.AllePersonenEinerAnlage(anlage));
            Assert.Empty(DatenbankKeyPerson.AllePersonEinesObjekts(fremdesObjekt));
            // The remaining ObjektAnlage link names the Anlage, and deleting the assignments of
            // that id removes it.
            Assert.True(DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(anlage.Id));
            Assert.Null(DatenbankKeyPerson.AllePersonenEinerAnlage(null));
            Assert.Null(DatenbankKeyPerson.AllePersonEinesObjekts(null));
        }

        [Fact]
        public void Person_InvalidOrMissingRecordsAreRefusedAndNothingIsWritten()
        {
            var ohneName = new KeyPerson();
            // A person without a name is refused, and the refused write assigns no Id.
            Assert.False(DatenbankKeyPerson.SchreibePerson(ohneName, false));
            Assert.Null(ohneName.Id);
            Assert.False(DatenbankKeyPerson.SchreibePerson(null, false));
            Assert.Null(DatenbankKeyPerson.LesePerson(""));
            Assert.Null(DatenbankKeyPerson.LesePerson(Unique()));
            Assert.False(DatenbankKeyPerson.LoeschePerson(null));
        }

        [Fact]
        public void User_ANewProfileIsStoredWithTheDefaultUsersRightsAndAHistoryEntry()
        {
            string name = "Profil-" + Unique();
            long vorher = DatenbankKeyUser.CountAllUser();

            // CreateUserProfile stores a new non-admin user. It raises the user count by one and
            // writes a new-record history entry for it.
            var user = DatenbankKeyUser.CreateUserProfile(name);

            Assert.False(user.IsAdmin);
            Assert.Equal(vorher + 1, DatenbankKeyUser.CountAllUser());
            var gelesen = DatenbankKeyUser.AlleUserMitUserName(name).Single();
            Assert.Equal(user.UserId, gelesen.UserId);
            // The rights form a BsonDocument of "YES"/"NO" strings keyed by right name, and the
            // new profile holds "YES" for adding people.
            Assert.Equal("YES", gelesen.ProgramRights[PrgRightsConsts.PRGRIGHTPERSONNEU].AsString);
            var historie = DatenbankKeyHistorie.AlleHistorienMit(user.Id).Single();
            Assert.Equal(KeyEntityTyp.KeyUser, historie.Entity);
            Assert.Equal(KeyEintragstyp.EintragstypNeuAnlage, historie.Typ);
            Assert.True(DatenbankKeyUser.LoescheUser(user.Id));
            Assert.Null(DatenbankKeyUser.UserLaden(user.Id));

            // With a default user stored, a new profile takes over its rights.
            var standard = new KeyUser("x") { ProgramRights = new BsonDocument(PrgRightsConsts.PRGRIGHTPERSONNEU, "NO") };
            // UserSchreibenAlsDefault stores the default as a user record of its own. LoescheUser
            // removes it again, which brings the count back to vorher after the second profile is
            // deleted too.
            DatenbankKeyUser.UserSchreibenAlsDefault(standard);
            var zweiter = DatenbankKeyUser.CreateUserProfile(name + "b");
            Assert.True(DatenbankKeyUser.LoescheUser(standard.Id));
            Assert.True(DatenbankKeyUser.LoescheUser(zweiter.Id));
            // The second profile's rights equal the default's whole document, here a single right
            // set to "NO".
            Assert.Equal(standard.ProgramRights, zweiter.ProgramRights);
            Assert.Equal(vorher, DatenbankKeyUser.CountAllUser());
            Assert.Equal(0, DatenbankKeyUser.LastError.FehlerCode);
        }

        [Fact]
        public void User_HasARightOnlyWhenTheCurrentUserHasEveryOneAsked()
        {
            // The current user's ProgramRights are changed in place, so the checks below see the
            // change without any write.
            var rechte = DatenbankKeyUser.CurrentUser.CurrentUser.ProgramRights;
            Assert.True(DatenbankKeyUser.UserHasRight(PrgRightsConsts.PRGRIGHTPERSONNEU));
            // With false as the first argument, the same right is reported as missing.
            Assert.False(DatenbankKeyUser.UserHasRight(false, PrgRightsConsts.PRGRIGHTPERSONNEU));
            Assert.True(DatenbankKeyUser.UserHas2Rights(PrgRightsConsts.PRGRIGHTPERSONNEU, PrgRightsConsts.PRGRIGHTPERSONEDIT));
            // SPARE01 is not granted to the current user.
            Assert.False(DatenbankKeyUser.UserHasRight(PrgRightsConsts.SPARE01));
            try
            {
                // Setting one of three rights to "NO" makes UserHas3Rights false even though the
                // other two are "YES".
                rechte[PrgRightsConsts.PRGRIGHTPERSONLOESCHEN] = "NO";
                Assert.False(DatenbankKeyUser.UserHasRight(PrgRightsConsts.PRGRIGHTPERSONLOESCHEN));
                Assert.False(DatenbankKeyUser.UserHas3Rights(PrgRightsConsts.PRGRIGHTPERSONNEU, PrgRightsConsts.PRGRIGHTPERSONEDIT, PrgRightsConsts.PRGRIGHTPERSONLOESCHEN));
            }
            finally
            {
                // The right is set back in finally, so a failing assertion cannot leave the shared
                // current user without it.
                rechte[PrgRightsConsts.PRGRIGHTPERSONLOESCHEN] = "YES";
            }
        }

        [Fact]
        public void Journal_ALoanAndAKeyLossAreRecordedAndAPersonWithALoanIsKept()
        {
            var person = NeuePerson();
            DatenbankKeyPerson.SchreibePerson(person, false);
            // The stock is 7, and the journal entry for the loan records that stored value.
            var schluessel = new KeySchluessel { Bezeichnung = "S-" + Unique(), Bestand = 7 };
            DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false);
            var entleihe = new KeyEntleihe(AusleihTyp.Schluessel)
            {
                AusgeliehenAn = person.Id, AusgeliehenerArtikel = schluessel.Id, Anzahl = 2,
                AusleihDatum = new DateTime(2024, 3, 1), RueckgabeDatum = new DateTime(2024, 4, 1),
            };

            // Writing a loan writes its journal entry, with the person as she is stored.
            Assert.True(DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, false, KeyJournalTyp.Entleihe));
            var eintrag = DatenbankKeyJournal.AlleKeyJournalEinerEntity(schluessel.Id).Single();
            // IntFeld5 holds the journal type, IntFeld1 the lent quantity (2) and IntFeld2 the
            // key's stock (7).
            Assert.Equal(new[] { (int)KeyJournalTyp.Entleihe, 2, 7 }, new[] { eintrag.IntFeld5, eintrag.IntFeld1, eintrag.IntFeld2 });
            Assert.Equal(person.Id, eintrag.TxtFeld1);
            // Storage1 keeps a copy of the person as stored. Her salutation was never entered and
            // appears there as an empty string.
            Assert.Equal("", eintrag.Storage1["Anrede"].AsString);
            Assert.Equal(eintrag.Id, DatenbankKeyJournal.LeseJournal(eintrag.Id).Id);

            // A person with an open loan cannot be deleted; once the loan is deleted, she can be.
            Assert.False(DatenbankKeyPerson.LoeschePerson(person.Id));
            Assert.NotNull(DatenbankKeyPerson.LesePerson(person.Id));
            Assert.True(DatenbankKeyEntleihe.LoescheEntleihe(entleihe.Id));
            Assert.True(DatenbankKeyPerson.LoeschePerson(person.Id));

            // After a loss of 2 the stored stock is 7: the entry records 9 before it.
            var verloren = DatenbankKeyJournal.ConvertToJournal(schluessel, 2, null, KeyJournalTyp.Verloren, new DateTime(2024, 5, 1));
            // With the third argument null, TxtFeld2 holds "-".
            Assert.Equal("-", verloren.TxtFeld2);
            Assert.True(DatenbankKeyJournal.SchreibeKeyJournal(verloren, true));
            // The report puts the loss before the loan. NeuBestand is 9 for the loss and 7 for the
            // loan. Objekt1 shows "-" for the loss and the person's Name1 for the loan.
            var bericht = DatenbankKeyJournal.CreateJournalDataEntity(schluessel.Id);
            Assert.Equal(new[] { "Verloren", "Entleihe" }, bericht.Select(b => b.Taetigkeit));
            Assert.Equal(new[] { 9, 7 }, bericht.Select(b => b.NeuBestand));
            Assert.Equal(new[] { "-", person.Adresse.Name1 }, bericht.Select(b => b.Objekt1));
            Assert.All(bericht, b => Assert.Equal(schluessel.Bezeichnung, b.Objekt2));
            Assert.Equal(0, DatenbankKeyJournal.LastError.FehlerCode);
        }

        [Fact]
        public void ProfileAndExternalData_AreWrittenReadChangedAndDeleted()
        {
            // The profile has its Id before the first write, and writing with true stores it under
            // that id.
            var profil = new KeyProfileData("iv-" + Unique(), "key") { Id = Unique() };
            Assert.True(DatenbankKeyProfileData.SchreibeProfil(profil, true));
            var gelesen = DatenbankKeyProfileData.LeseProfil(profil.Id);
            Assert.Equal(profil.TxtFeld1, gelesen.TxtFeld1);
            // It reads back with kind BarcodeCredentials.
            Assert.Equal(KeyEnum.KeyProfileKind.BarcodeCredentials, gelesen.Typ);
            gelesen.TxtFeld2 = "neu";
            // Writing with false replaces the stored profile, as the changed TxtFeld2 read back
            // shows.
            Assert.True(DatenbankKeyProfileData.SchreibeProfil(gelesen, false));
            Assert.Equal("neu", DatenbankKeyProfileData.LeseProfil(profil.Id).TxtFeld2);
            Assert.True(DatenbankKeyProfileData.LoescheProfil(profil.Id));
            Assert.Null(DatenbankKeyProfileData.LeseProfil(profil.Id));
            Assert.False(DatenbankKeyProfileData.SchreibeProfil(null, true));

            // BusinessSchluesselBewegung.UpdateSchluesselExternal: one record per key, made once, then changed.
            string schluessel = Unique();
            Assert.Null(DatenbankKeyExternalData.LeseExternalDataFromKeyId(schluessel));
            // The key id need not name a stored key.
            Assert.True(DatenbankKeyExternalData.SchreibeExternalData(new KeyExternalData(schluessel, 2, 0, 0), true));
            var daten = DatenbankKeyExternalData.LeseExternalDataFromKeyId(schluessel);
            // Adding 3 to IntFeld2 and writing with false changes that one record, which then
            // reads back by its Id as 2, 3, 0.
            daten.IntFeld2 += 3;
            Assert.True(DatenbankKeyExternalData.SchreibeExternalData(daten, false));
            var zurueck = DatenbankKeyExternalData.LeseExternalData(daten.Id);
            Assert.Equal(new[] { 2, 3, 0 }, new[] { zurueck.IntFeld1, zurueck.IntFeld2, zurueck.IntFeld3 });
            Assert.True(DatenbankKeyExternalData.LoescheExternalData(daten.Id));
            Assert.Null(DatenbankKeyExternalData.LeseExternalDataFromKeyId(schluessel));
            Assert.Equal(0, DatenbankKeyExternalData.LastError.FehlerCode);
            Assert.Equal(0, DatenbankKeyProfileData.LastError.FehlerCode);
        }
    }
}
