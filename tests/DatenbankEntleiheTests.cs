/*
 * Checks the loan bookkeeping of the Datenbank layer against the shared test database. Each test
 * creates fresh people, keys and cylinders under unique names and writes loans through Verleihe.
 * It then reads them back through the list, due-date, stock and journal queries. The helpers
 * assert every write, so a failed setup stops the test at that point instead of showing up later
 * as a wrong count. All classes in the Datenbank collection share one DatenbankStandIn fixture,
 * and xUnit runs no two of them in parallel. So a setting changed inside one test, such as
 * NumberOfDataSets, is not seen by a test of another class in the collection.
 */
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The lending bookkeeping of Datenbank as BusinessSchluesselBewegung and
    /// BusinessZylinderBewegung (BusinessLayer) use it: the lists of a person and of an item, due dates,
    /// stock lists and refused loans and returns (the bookings themselves: BusinessBewegungTests).
    /// </summary>
    [Collection("Datenbank")]
    public class DatenbankEntleiheTests
    {
        /// <summary>
        /// A fixed UTC instant, so loan dates, due dates and the due-date span queried below do not
        /// depend on the clock. Every loan written by Verleihe starts here.
        /// </summary>
        private static readonly DateTime Heute = new DateTime(2025, 3, 10, 9, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Taking the collection fixture as a parameter makes xUnit build the shared
        /// DatenbankStandIn before the first test of the collection runs.
        /// </summary>
        public DatenbankEntleiheTests(DatenbankStandIn standIn)
        {
        }

        /// <summary>
        /// Stores a person with a unique Name1 and the salutation "Frau". The tests read the
        /// returned object's Id after the write, so the same object serves as the expected value.
        /// </summary>
        private static KeyPerson NeuePerson()
        {
            var person = new KeyPerson { Anrede = "Frau" };
            person.Adresse.Name1 = "Muster " + Unique();
            Assert.True(DatenbankKeyPerson.SchreibePerson(person, false));
            return person;
        }

        /// <summary>
        /// Stores a lendable key whose Bestand is the stock before any loan. The stock-list test
        /// shows Bestand still 4 after 3 of them are lent.
        /// </summary>
        private static KeySchluessel NeuerSchluessel(int bestand)
        {
            var schluessel = new KeySchluessel { Bezeichnung = "Schluessel " + Unique(), Bestand = bestand, Ausleihbar = true };
            Assert.True(DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false));
            return schluessel;
        }

        private static KeyZylinder NeuerZylinder(int bestand)
        {
            var zylinder = new KeyZylinder { Bezeichnung = "Zylinder " + Unique(), Bestand = bestand, Ausleihbar = true };
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(zylinder, false));
            return zylinder;
        }

        /// <summary>
        /// Writes a loan as SchluesselAnMitarbeiter / ZylinderAnMitarbeiter do.
        /// </summary>
        private static KeyEntleihe Verleihe(KeyCompound artikel, KeyPerson person, int anzahl, int tage = 14)
        {
            // The runtime type of the item picks both the loan type and the barcode generator. Any
            // KeyCompound that is not a KeySchluessel is booked as a cylinder loan.
            bool schluessel = artikel is KeySchluessel;
            var entleihe = new KeyEntleihe(schluessel ? AusleihTyp.Schluessel : AusleihTyp.Zylinder)
            {
                AusleihDatum = Heute,
                AusgeliehenAn = person.Id,
                RueckgabeDatum = Heute.AddDays(tage),
                AusgeliehenerArtikel = artikel.Id,
                Anzahl = anzahl,
                Bemerkung = "Test",
                Barcode = schluessel ? DatenbankKeyEntleihe.CreateUniqueBarcodeForSchluesselEntleihe()
                    : DatenbankKeyEntleihe.CreateUniqueBarcodeForZylinderEntleihe(),
            };
            // Each loan here is written with journal type Abgang, and the write also produces the
            // journal entry that the first test finds by the cylinder's id.
            Assert.True(DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, false, KeyJournalTyp.Abgang));
            return entleihe;
        }

        [Fact]
        public void Entleihe_TheLoansOfAPersonAndOfAnItemAreListedWithItemAndPerson()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(6);
            var zylinder = NeuerZylinder(6);
            Verleihe(schluessel, person, 2);
            Verleihe(schluessel, NeuePerson(), 3);
            Verleihe(zylinder, person, 1);

            // BerechnetAlleEntleihenEinerEntitaet sums Anzahl over the key's loans (2 + 3 = 5),
            // while AlleEntleihenEinerEntitaet returns the loan records (2).
            Assert.Equal(5, DatenbankKeyEntleihe.BerechnetAlleEntleihenEinerEntitaet(schluessel.Id));
            Assert.Equal(2, DatenbankKeyEntleihe.AlleEntleihenEinerEntitaet(schluessel.Id).Count);
            // The person holds one key loan and one cylinder loan, so her list has 2 entries and
            // each typed list exactly one.
            Assert.Equal(2, DatenbankKeyEntleihe.AlleEntleihenEinerPerson(person.Id).Count);
            Assert.Equal(schluessel.Id, DatenbankKeyEntleihe.AlleSchluesselEntleihenEinerPerson(person).Single().AusgeliehenerArtikel);
            Assert.Equal(zylinder.Id, DatenbankKeyEntleihe.AlleZylinderEntleihenEinerPerson(person).Single().AusgeliehenerArtikel);

            // The Informationen variants return the same loans joined with the item's Bezeichnung
            // and the person's AnredeName. The quantities are sorted before comparing, so the
            // check does not depend on the order returned.
            var vonSchluessel = DatenbankKeyEntleiheInformationen.AlleEntleihenVonSchluesselX(schluessel);
            Assert.Equal(new[] { 2, 3 }, vonSchluessel.Select(e => e.Anzahl).OrderBy(a => a));
            Assert.All(vonSchluessel, e => Assert.Equal(schluessel.Bezeichnung, e.SchluesselBezeichnung));
            var vonZylinder = DatenbankKeyEntleiheInformationen.AlleEntleihenVonZylinderX(zylinder).Single();
            Assert.Equal(zylinder.Bezeichnung, vonZylinder.ZylinderBezeichnung);
            Assert.Equal(person.AnredeName, vonZylinder.PersonAnredeName);
            Assert.Equal(schluessel.Bezeichnung, DatenbankKeyEntleiheInformationen.AlleSchluesselEntleihenEinerPerson(person).Single().SchluesselBezeichnung);
            Assert.Equal(zylinder.Bezeichnung, DatenbankKeyEntleiheInformationen.AlleZylinderEntleihenEinerPerson(person).Single().ZylinderBezeichnung);
            Assert.Equal(2, DatenbankKeyEntleiheInformationen.AlleEntleihenEinerPerson(person.Id).Count);
            Assert.Equal(2, DatenbankKeyEntleiheInformationen.AlleEntleihenEinerEntitaet(schluessel.Id).Count);
            // The all-cylinder-loans list carries the resolved cylinder record. The
            // null-conditional lets an entry without one simply not match instead of throwing.
            Assert.Contains(DatenbankKeyZylinderEntleihe.AlleZylinderEntleihen(), e => e.BetroffenerZylinder?.Id == zylinder.Id);
            // The journal search returns the entries whose texts hold the search text, here the cylinder's loan.
            var journal = DatenbankKeyJournal.AlleKeyJournalMit(zylinder.Id);
            Assert.NotEmpty(journal);
            // Each hit must carry the cylinder id in TxtFeld1 or TxtFeld2.
            Assert.All(journal, j => Assert.Contains(zylinder.Id, new[] { j.TxtFeld1, j.TxtFeld2 }));
        }

        [Fact]
        public void EntleiheTermin_DueDatesInTheSpanAreListedWithItemAndPersonAndTurnBackIntoLoans()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(5);
            var zylinder = NeuerZylinder(5);
            // Due dates fall 5, 7 and 40 days after Heute. The span from day 5 to day 7 returns
            // the first two, so both bounds are inclusive and the 40-day loan stays out.
            Verleihe(schluessel, person, 1, 5);
            Verleihe(zylinder, person, 1, 7);
            Verleihe(schluessel, person, 1, 40);

            // Filtering on the person drops due dates other tests wrote into the same span.
            // Sorting by RueckgabeDatum puts the key (day 5) before the cylinder (day 7).
            var termine = DatenbankKeyEntleiheTermin.AlleEntleiheTermine(Heute.AddDays(5), Heute.AddDays(7))
                .Where(t => t.AusgeliehenAn == person.Id).OrderBy(t => t.RueckgabeDatum).ToList();

            Assert.Equal(new[] { schluessel.Bezeichnung, zylinder.Bezeichnung }, termine.Select(t => t.ElementBezeichnung));
            Assert.All(termine, t => Assert.Equal(person.AnredeName, t.AnredeName));
            // ConvertSchluesselFromTermin rebuilds a key loan from a due-date row: it resolves the
            // key and person records and keeps the loan's Id.
            var schluesselLeihe = DatenbankKeySchluesselEntleihe.ConvertSchluesselFromTermin(termine[0]);
            Assert.Equal(schluessel.Id, schluesselLeihe.BetroffenerSchluessel.Id);
            Assert.Equal(person.Id, schluesselLeihe.BetroffenePerson.Id);
            Assert.Equal(termine[0].Id, schluesselLeihe.Id);
            // The cylinder conversion likewise resolves the cylinder and keeps the loan's Barcode.
            var zylinderLeihe = DatenbankKeyZylinderEntleihe.ConvertZylinderFromTermin(termine[1]);
            Assert.Equal(zylinder.Id, zylinderLeihe.BetroffenerZylinder.Id);
            Assert.Equal(termine[1].Barcode, zylinderLeihe.Barcode);
        }

        [Fact]
        public void Bestand_TheStockListsCountWhatIsLentOutPerKeyAndCylinder()
        {
            var schluessel = NeuerSchluessel(4);
            var zylinder = NeuerZylinder(2);
            var person = NeuePerson();
            Verleihe(schluessel, person, 2);
            Verleihe(schluessel, person, 1);
            // Three cylinders are lent from a stock of 2 without refusal; the write does not
            // compare Anzahl with Bestand, and the list then reports Entliehen 3 against Bestand
            // 2.
            Verleihe(zylinder, person, 3);
            // The key's external data records 1 lost, 2 defective and 3 stolen. With 3 lent and a
            // stock of 4, GesamtBestand is 3 + 4 + 1 + 2 + 3 = 13.
            Assert.True(DatenbankKeyExternalData.SchreibeExternalData(new KeyExternalData(schluessel.Id, 1, 2, 3), true));
            var datenbank = BaseSingle.GetDatabase();
            // The current limit is saved so the finally block can restore it even when an
            // assertion fails, leaving the limit as the other tests in the collection expect it.
            long saetze = datenbank.NumberOfDataSets;
            // The free edition lists only the first 15 keys and cylinders; other tests add more.
            datenbank.NumberOfDataSets = long.MaxValue;
            try
            {
                var s = DatenbankKeyBestandElement.BestandslisteSchluessel().Single(e => e.Entitaet == schluessel.Id);
                Assert.Equal(new[] { 3, 4, 1, 2, 3, 13 }, new[] { s.Entliehen, s.Bestand, s.Verloren, s.Defekt, s.Gestohlen, s.GesamtBestand });
                var z = DatenbankKeyBestandElement.BestandslisteZylinder().Single(e => e.Entitaet == zylinder.Id);
                // The cylinder total is 3 lent plus 2 in stock, giving 5; only these three columns
                // are checked for cylinders.
                Assert.Equal(new[] { 3, 2, 5 }, new[] { z.Entliehen, z.Bestand, z.GesamtBestand });
            }
            finally
            {
                datenbank.NumberOfDataSets = saetze;
            }
            // LastError is static state of the class; a zero code shows that building both stock
            // lists reported no error.
            Assert.Equal(0, DatenbankKeyBestandElement.LastError.FehlerCode);
        }

        [Fact]
        public void Entleihe_MissingOrInvalidLoansAndReturnsAreRefusedWithoutAWrite()
        {
            // The counts are taken first so the end can show that none of the refused calls wrote
            // a loan or a return.
            long entleihen = DatenbankKeyEntleihe.CountAllEntleihe();
            long rueckgaben = DatenbankKeyRueckgabe.CountAllRueckgabe();
            var person = NeuePerson();
            // A loan needs its item and a return date after the loan date; a return needs its item.
            var ohneArtikel = new KeyEntleihe(AusleihTyp.Schluessel) { AusgeliehenAn = person.Id, AusleihDatum = Heute, RueckgabeDatum = Heute.AddDays(1), Anzahl = 1 };
            // Here RueckgabeDatum equals AusleihDatum, which is not after it, so an equal date is
            // refused just like an earlier one.
            var rueckwaerts = new KeyEntleihe(AusleihTyp.Schluessel) { AusgeliehenAn = person.Id, AusgeliehenerArtikel = Unique(), AusleihDatum = Heute, RueckgabeDatum = Heute, Anzahl = 1 };

            Assert.False(DatenbankKeyEntleihe.SchreibeEntleihe(null, false, KeyJournalTyp.Abgang));
            Assert.False(DatenbankKeyEntleihe.SchreibeEntleihe(ohneArtikel, false, KeyJournalTyp.Abgang));
            Assert.False(DatenbankKeyEntleihe.SchreibeEntleihe(rueckwaerts, false, KeyJournalTyp.Abgang));
            Assert.False(DatenbankKeyRueckgabe.SchreibeRueckgabe(new KeyRueckgabe { RueckgabeVon = person.Id, AusleihDatum = Heute, Anzahl = 1 }, false));
            Assert.False(DatenbankKeyRueckgabe.SchreibeRueckgabe(null, false));
            // An empty id and an unknown id both read as null rather than throwing.
            Assert.Null(DatenbankKeyEntleihe.LeseEntleihe(""));
            Assert.Null(DatenbankKeyEntleihe.LeseEntleihe(Unique()));
            Assert.Null(DatenbankKeyRueckgabe.LeseRueckgabe(Unique()));
            // Null inputs to delete and to the quantity change return false. The typed per-person
            // lists return null, not an empty list, for a null person.
            Assert.False(DatenbankKeyEntleihe.LoescheEntleihe(null));
            Assert.False(DatenbankKeyEntleihe.AnzahlEntleiheVeraendern(null, 1));
            Assert.Null(DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihenEinerPerson(null));
            Assert.Null(DatenbankKeyZylinderEntleihe.AlleZylinderEntleihenEinerPerson(null));

            Assert.Equal(entleihen, DatenbankKeyEntleihe.CountAllEntleihe());
            Assert.Equal(rueckgaben, DatenbankKeyRueckgabe.CountAllRueckgabe());
            // Only the person was stored, and the refused loans left no journal entry naming her.
            Assert.Empty(DatenbankKeyJournal.AlleKeyJournalEinerEntity(person.Id));
        }
    }
}
