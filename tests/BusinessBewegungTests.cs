using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Key and cylinder movements through BusinessFunktionen as the GUI's
    /// FunktionenBewegung calls it, and the booking rules of BusinessSchluesselBewegung /
    /// BusinessZylinderBewegung with the codes they report.
    /// </summary>
    [Collection("Business")]
    public class BusinessBewegungTests
    {
        private readonly BusinessFunktionen funktionen;

        public BusinessBewegungTests(BusinessStandIn standIn)
        {
            funktionen = standIn.Funktionen;
        }

        private static KeyPerson NeuePerson(bool ausgetreten = false)
        {
            var person = BusinessPerson.NeuePerson();
            person.Anrede = "Herr";
            person.Ausgetreten = ausgetreten;
            person.Adresse.Name1 = "Muster " + Unique();
            Assert.True(BusinessPerson.SchreibeDatensatz(person, false));
            return person;
        }

        private static KeySchluessel NeuerSchluessel(int bestand)
        {
            var schluessel = new KeySchluessel { Bezeichnung = "Schluessel " + Unique(), Bestand = bestand };
            Assert.True(BusinessSchluessel.SchreibeDatensatz(schluessel, false));
            return schluessel;
        }

        private static KeyZylinder NeuerZylinder(int bestand)
        {
            var zylinder = new KeyZylinder { Bezeichnung = "Zylinder " + Unique(), Bestand = bestand, Ausleihbar = true };
            Assert.True(BusinessZylinder.SchreibeDatensatz(zylinder, false));
            return zylinder;
        }

        private static KeySchluessel Lese(KeySchluessel s) => DatenbankKeySchluessel.LeseSchluessel(s.Id);
        private static KeyZylinder Lese(KeyZylinder z) => DatenbankKeyZylinder.LeseZylinder(z.Id);
        private static List<KeySchluesselEntleihe> Leihen(KeyPerson p) => DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihenEinerPerson(p).ToList();
        private static List<KeyZylinderEntleihe> ZylinderLeihen(KeyPerson p) => DatenbankKeyZylinderEntleihe.AlleZylinderEntleihenEinerPerson(p).ToList();
        private static List<KeyEintragstyp> Historie(KeyCompound satz) => DatenbankKeyHistorie.AlleHistorienMit(satz.Id).Select(h => h.Typ).ToList();

        /// <summary>The journal entries naming the record, as (type, IntFeld1) sorted by type.</summary>
        private static List<(KeyJournalTyp, int)> Journal(KeyCompound satz) => DatenbankKeyJournal.AlleKeyJournalEinerEntity(satz.Id)
            .Select(j => ((KeyJournalTyp)j.IntFeld5, j.IntFeld1)).OrderBy(j => j.Item1).ThenBy(j => j.Item2).ToList();

        /// <summary>The movement dialog's data; Schluessel and Zylinder share one field.</summary>
        private static KeyBewegungInformationen Bewegung(KeyCompound artikel, int anzahl, int grund = 0)
        {
            var info = new KeyBewegungInformationen { Anzahl = anzahl, AbgangGrund = grund, VorgangsDatum = DateTime.Now };
            if (artikel is KeyZylinder zylinder) info.Zylinder = zylinder; else info.Schluessel = artikel as KeySchluessel;
            return info;
        }

        /// <summary>The loan dialog's data for a freshly read item, as KonvertToKeyEntleiheInformationen builds it.</summary>
        private KeyEntleiheInformationen Ausgabe(KeyCompound artikel, int anzahl)
        {
            var info = (artikel is KeyZylinder z ? funktionen.KonvertToKeyEntleiheInformationen(new[] { Lese(z) })
                : funktionen.KonvertToKeyEntleiheInformationen(new[] { Lese((KeySchluessel)artikel) })).Single();
            info.Anzahl = -anzahl;
            return info;
        }

        private static void Abgelehnt(bool ergebnis, int fehlerCode, BuchungFehlerCode erwartet)
        {
            Assert.False(ergebnis);
            Assert.Equal(erwartet, (BuchungFehlerCode)fehlerCode);
        }

        /// <summary>Zugang: the stock rises, with a Zugang journal entry and history.</summary>
        [Fact]
        public void Zugang_RaisesTheStock()
        {
            var schluessel = NeuerSchluessel(2);

            Assert.True(funktionen.SchluesselZugang(Bewegung(Lese(schluessel), 3)));

            Assert.Equal(5, Lese(schluessel).Bestand);
            Assert.Equal(new[] { (KeyJournalTyp.Zugang, 0) }, Journal(schluessel));
            Assert.Contains(KeyEintragstyp.EintragstypZugang, Historie(schluessel));
        }

        /// <summary>
        /// Ausgabe: the stock falls by the count, the person holds a loan with its own barcode, due
        /// after the key's Leihfrist, and the journal has an Entleihe entry with count and new stock.
        /// </summary>
        [Fact]
        public void Ausgabe_LendsKeysToAPerson()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(5);

            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel, 2), person));

            Assert.Equal(3, Lese(schluessel).Bestand);
            var leihe = Leihen(person).Single();
            Assert.Equal((schluessel.Id, 2), (leihe.BetroffenerSchluessel.Id, leihe.Anzahl));
            Assert.StartsWith("SE", leihe.Barcode);
            Assert.Equal(31, (leihe.RueckgabeDatum - leihe.AusleihDatum).TotalDays, 3);
            var journal = DatenbankKeyJournal.AlleKeyJournalEinerEntity(schluessel.Id).Single();
            Assert.Equal((int)KeyJournalTyp.Entleihe, journal.IntFeld5);
            Assert.Equal((person.Id, 2, 3), (journal.TxtFeld1, journal.IntFeld1, journal.IntFeld2));
        }

        /// <summary>
        /// Rueckgabe: a partial return leaves the rest on loan; asking for more than is still lent
        /// returns only that much and ends the loan. Each return is stored for the person and journalled
        /// (AnzahlVeraendert on the loan, Rueckgabe with its count on the key).
        /// </summary>
        [Fact]
        public void Rueckgabe_PartlyThenMoreThanLentEndsTheLoan()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(4);
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel, 3), person));

            Assert.True(funktionen.SchluesselVonMitarbeiter(Leihen(person).Single(), Bewegung(null, 1)));
            Assert.Equal(2, Lese(schluessel).Bestand);
            // Below the business layer's cap, the data layer refuses more than the stored loan holds and changes nothing.
            Assert.False(DatenbankKeyEntleihe.AnzahlEntleiheVeraendern(Leihen(person).Single(), 3));
            Assert.Equal(2, Leihen(person).Single().Anzahl);

            var rest = Bewegung(null, 5);
            Assert.True(funktionen.SchluesselVonMitarbeiter(Leihen(person).Single(), rest));
            Assert.Equal(2, rest.Anzahl);
            Assert.Equal(4, Lese(schluessel).Bestand);
            Assert.Empty(Leihen(person));
            var rueckgaben = DatenbankKeySchluesselRueckgabe.AlleSchluesselRueckgabenEinerPerson(person);
            Assert.Equal(new[] { 1, 2 }, rueckgaben.Select(r => r.Anzahl).OrderBy(a => a));
            Assert.All(rueckgaben, r => Assert.Equal(schluessel.Id, r.BetroffenerSchluessel.Id));
            Assert.Equal(new[] { (KeyJournalTyp.Entleihe, 3), (KeyJournalTyp.Rueckgabe, 1), (KeyJournalTyp.Rueckgabe, 2), (KeyJournalTyp.AnzahlVeraendert, 0) },
                Journal(schluessel));
        }

        /// <summary>
        /// Umbuchen and all back: the loans move to the other person with the stock unchanged
        /// (journalled as Umbuchung to the new holder); then all of that person's loans are returned.
        /// </summary>
        [Fact]
        public void Umbuchen_ThenAllBackFromTheNewHolder()
        {
            var von = NeuePerson();
            var an = NeuePerson();
            var eins = NeuerSchluessel(3);
            var zwei = NeuerSchluessel(5);
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(eins, 1), von));
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(zwei, 4), von));

            Assert.True(funktionen.AlleSchluesselUmbuchen(von, an));
            Assert.Empty(Leihen(von));
            Assert.Equal(new[] { 1, 4 }, Leihen(an).Select(l => l.Anzahl).OrderBy(a => a));
            Assert.Equal((2, 1), (Lese(eins).Bestand, Lese(zwei).Bestand));
            Assert.Equal(an.Id, DatenbankKeyJournal.AlleKeyJournalEinerEntity(zwei.Id).Single(j => j.IntFeld5 == (int)KeyJournalTyp.Umbuchung).TxtFeld1);
            // The data layer rebooks no loan that is missing or not stored.
            Assert.False(DatenbankKeyEntleihe.EntleiheUmbuchen(null, an));
            Assert.False(DatenbankKeyEntleihe.EntleiheUmbuchen(new KeyEntleihe { Id = Unique() }, an));

            Assert.True(funktionen.AlleSchluesselVonMitarbeiter(an));
            Assert.Empty(Leihen(an));
            Assert.Equal((3, 5), (Lese(eins).Bestand, Lese(zwei).Bestand));
            Assert.Equal(new[] { 1, 4 }, DatenbankKeySchluesselRueckgabe.AlleSchluesselRueckgabenEinerPerson(an).Select(r => r.Anzahl).OrderBy(a => a));
        }

        /// <summary>
        /// Rueckgabedatum: the loan gets the new due date, journalled as DatumRueckgabe; no date is refused
        /// unless the loan is made permanent, which keeps no due date; no loan is refused.
        /// </summary>
        [Fact]
        public void RueckgabeDatumVeraendern_SetsTheNewDueDate()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(2);
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel, 1), person));
            var neu = new DateTime(2031, 5, 6, 0, 0, 0, DateTimeKind.Utc);

            Assert.True(BusinessFunktionen.RueckgabeDatumVeraendern(Leihen(person).Single(), neu, false));
            Assert.False(BusinessFunktionen.RueckgabeDatumVeraendern(Leihen(person).Single(), DateTime.MinValue, false));

            Assert.Equal(neu, Leihen(person).Single().RueckgabeDatum.ToUniversalTime());
            Assert.Contains((KeyJournalTyp.DatumRueckgabe, 0), Journal(schluessel));

            Assert.True(BusinessFunktionen.RueckgabeDatumVeraendern(Leihen(person).Single(), neu, true));
            var dauer = Leihen(person).Single();
            Assert.Equal((true, DateTime.MinValue), (dauer.Dauerleihe, dauer.RueckgabeDatum));
            Assert.False(BusinessFunktionen.RueckgabeDatumVeraendern(null, neu, false));
        }

        /// <summary>
        /// Sperren and Freigeben: a locked key is not lendable, its Ausgabe is refused with
        /// NotAllowedToHandOutKey and nothing is booked; once released it is lent again.
        /// </summary>
        [Fact]
        public void SperrenFreigeben_ALockedKeyIsNotLent()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(2);
            var bewegung = new BusinessSchluesselBewegung();

            Assert.True(BusinessSchluessel.CollectionSperren(new[] { schluessel }).Result);
            Assert.False(Lese(schluessel).Ausleihbar);
            Abgelehnt(bewegung.SchluesselAnMitarbeiter(Ausgabe(schluessel, 1), person), bewegung.FehlerCode, BuchungFehlerCode.NotAllowedToHandOutKey);
            Assert.Equal(2, Lese(schluessel).Bestand);
            Assert.Empty(Leihen(person));

            Assert.True(BusinessSchluessel.CollectionFreigeben(new[] { schluessel }).Result);
            Assert.True(Lese(schluessel).Ausleihbar);
            Assert.True(bewegung.SchluesselAnMitarbeiter(Ausgabe(schluessel, 1), person));
            Assert.Equal(1, Lese(schluessel).Bestand);
        }

        /// <summary>
        /// Abgang: the stock falls; the reason picks the journal and history type (3 = Defekt,
        /// the only one that records the count); more than the stock removes what is there.
        /// </summary>
        [Fact]
        public void Abgang_LowersTheStockByReason()
        {
            var schluessel = NeuerSchluessel(5);

            Assert.True(funktionen.SchluesselAbgang(Bewegung(Lese(schluessel), -2, 1)));
            Assert.Equal(3, Lese(schluessel).Bestand);
            Assert.True(funktionen.SchluesselAbgang(Bewegung(Lese(schluessel), -1, 3)));
            Assert.Equal(2, Lese(schluessel).Bestand);
            Assert.True(funktionen.SchluesselAbgang(Bewegung(Lese(schluessel), -9, 2)));
            Assert.Equal(0, Lese(schluessel).Bestand);

            Assert.Equal(new[] { (KeyJournalTyp.Abgang, 0), (KeyJournalTyp.Abgang, 0), (KeyJournalTyp.Defekt, -1) }, Journal(schluessel));
            Assert.Contains(KeyEintragstyp.EintragstypAbgangDefekt, Historie(schluessel));
            // The reason's counter rises by the count that went, not by the reason's code.
            var gezaehlt = DatenbankKeyExternalData.LeseExternalDataFromKeyId(schluessel.Id);
            Assert.Equal(new[] { 1, 2 }, new[] { gezaehlt.IntFeld2, gezaehlt.IntFeld3 });
        }

        /// <summary>
        /// Cylinders: Zugang, Ausgabe, partial return (journalled as Rueckgabe
        /// with its count), rebooking, all back, lock and release, Abgang.
        /// </summary>
        [Fact]
        public void Zylinder_MovementsBookStockLoansAndJournal()
        {
            var von = NeuePerson();
            var an = NeuePerson();
            var zylinder = NeuerZylinder(2);

            Assert.True(funktionen.ZylinderZugang(Bewegung(Lese(zylinder), 4)));
            Assert.Equal(6, Lese(zylinder).Bestand);
            Assert.True(funktionen.ZylinderAnMitarbeiter(Ausgabe(zylinder, 3), von));
            Assert.Equal(3, Lese(zylinder).Bestand);
            var leihe = ZylinderLeihen(von).Single();
            Assert.Equal((zylinder.Id, 3), (leihe.BetroffenerZylinder.Id, leihe.Anzahl));
            Assert.StartsWith("ZE", leihe.Barcode);

            Assert.True(funktionen.ZylinderVonMitarbeiter(leihe, Bewegung(null, 1)));
            Assert.Equal((4, 2), (Lese(zylinder).Bestand, ZylinderLeihen(von).Single().Anzahl));
            Assert.True(funktionen.AlleZylinderUmbuchen(von, an));
            Assert.Empty(ZylinderLeihen(von));
            Assert.True(funktionen.AlleZylinderVonMitarbeiter(an));
            Assert.Empty(ZylinderLeihen(an));
            Assert.Equal(6, Lese(zylinder).Bestand);
            Assert.Equal(new[] { 1 }, DatenbankKeyZylinderRueckgabe.AlleZylinderRueckgabenEinerPerson(von).Select(r => r.Anzahl));
            Assert.Equal(new[] { 2 }, DatenbankKeyZylinderRueckgabe.AlleZylinderRueckgabenEinerPerson(an).Select(r => r.Anzahl));

            Assert.True(BusinessZylinder.CollectionSperren(new[] { zylinder }).Result);
            Assert.False(Lese(zylinder).Ausleihbar);
            Assert.True(BusinessZylinder.CollectionFreigeben(new[] { zylinder }).Result);
            Assert.True(Lese(zylinder).Ausleihbar);
            Assert.True(funktionen.ZylinderAbgang(Bewegung(Lese(zylinder), -5)));
            Assert.Equal(1, Lese(zylinder).Bestand);

            var journal = Journal(zylinder);
            Assert.Equal(new[] { KeyJournalTyp.Entleihe, KeyJournalTyp.AnzahlVeraendert, KeyJournalTyp.Rueckgabe, KeyJournalTyp.Umbuchung,
                KeyJournalTyp.Rueckgabe, KeyJournalTyp.Zugang, KeyJournalTyp.Abgang }.OrderBy(t => t), journal.Select(j => j.Item1));
            Assert.Contains((KeyJournalTyp.Entleihe, 3), journal);
            Assert.Contains((KeyJournalTyp.Rueckgabe, 1), journal);
            Assert.Contains((KeyJournalTyp.Rueckgabe, 2), journal);
        }

        /// <summary>
        /// Issue and return receipts with the standard templates, as FunktionenBelege calls
        /// them: one receipt per person with every merge field filled, stored and uploaded as a document
        /// set of the receipt type (Process.Start of the file fails here, which the code ignores); no
        /// template or no list gives false.
        /// </summary>
        [Fact]
        public void Belege_OneReceiptPerPersonIsStored()
        {
            var anna = NeuePerson();
            var bert = NeuePerson();
            var schluessel = NeuerSchluessel(5);
            var zweiter = NeuerSchluessel(5);
            var zylinder = NeuerZylinder(5);
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel, 1), anna));
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel, 1), bert));
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(zweiter, 1), anna));
            Assert.True(funktionen.ZylinderAnMitarbeiter(Ausgabe(zylinder, 1), anna));
            var vorher = DatenbankKeyDocument.AlleKeyDocuments().Select(d => d.Id).ToList();

            Assert.True(BusinessFunktionen.SchluesselAusgabeBelegErstellenFromCollection(DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihen()
                .Where(e => e.AusgeliehenerArtikel == schluessel.Id || e.AusgeliehenerArtikel == zweiter.Id),
                BusinessVoreinstellungen.GetStandardSchluesselAusgabeBeleg, false));
            Assert.True(BusinessFunktionen.ZylinderAusgabeBelegErstellenFromCollection(ZylinderLeihen(anna),
                BusinessVoreinstellungen.GetStandardZylinderAusgabeBeleg, false));
            Assert.True(funktionen.AlleSchluesselVonMitarbeiter(anna));
            Assert.True(funktionen.AlleZylinderVonMitarbeiter(anna));
            Assert.True(BusinessFunktionen.SchluesselRueckgabeBelegErstellenFromCollection(
                DatenbankKeySchluesselRueckgabe.AlleSchluesselRueckgabenEinerPerson(anna), BusinessVoreinstellungen.GetStandardSchluesselRueckgabeBeleg, false));
            Assert.True(BusinessFunktionen.ZylinderRueckgabeBelegErstellenFromCollection(
                DatenbankKeyZylinderRueckgabe.AlleZylinderRueckgabenEinerPerson(anna), BusinessVoreinstellungen.GetStandardZylinderRueckgabeBeleg, false));

            var neu = DatenbankKeyDocument.AlleKeyDocuments().Where(d => !vorher.Contains(d.Id)).ToList();
            // Every merge field of the template is filled; an issue receipt shows the loan's return date
            // (the key's 31 or the cylinder's 30 days), a return receipt the day of the return.
            Assert.All(neu, d =>
            {
                using (var docx = WordprocessingDocument.Open(d.Filename, false))
                {
                    string text = docx.MainDocumentPart.Document.Body.InnerText;
                    Assert.DoesNotContain("«", text);
                    var tage = (KeyBarcodeHelper.BarcodeMode)d.ElementTyp == KeyBarcodeHelper.BarcodeMode.AusgabeBeleg ? new[] { 31, 30 } : new[] { 0 };
                    Assert.Contains(tage, t => text.Contains("Rückgabedatum: " + DateTime.Today.AddDays(t).ToShortDateString()));
                }
            });
            neu.ForEach(d => File.Delete(d.Filename));
            Assert.Equal(new[] { "AusgabeBeleg", "AusgabeBeleg", "AusgabeBeleg", "Rueckgabebeleg", "Rueckgabebeleg" },
                neu.Select(d => ((KeyBarcodeHelper.BarcodeMode)d.ElementTyp).ToString()).OrderBy(t => t));
            Assert.All(neu, d => Assert.NotNull(d.Uploadid));
            var belege = DatenbankKeyDocument.AlleBelegDokumente();
            var vonAnna = belege.Where(b => b.Empfaenger == anna.Adresse.Name1).ToList();
            Assert.Equal(4, vonAnna.Count);
            Assert.Equal(2, vonAnna.Count(b => b.Belegtyp == "Ausgabebeleg"));
            Assert.Equal("Ausgabebeleg", belege.Single(b => b.Empfaenger == bert.Adresse.Name1).Belegtyp);
            Assert.False(BusinessFunktionen.SchluesselAusgabeBelegErstellenFromCollection(Leihen(bert), "", false));
            Assert.False(BusinessFunktionen.ZylinderRueckgabeBelegErstellenFromCollection(null, BusinessVoreinstellungen.GetStandardZylinderRueckgabeBeleg, false));
        }

        /// <summary>
        /// Rules of the key Ausgabe: more than the stock lends what is there; an empty key, a count
        /// that is not negative and a person who has left get nothing, with the codes given; a lent
        /// key is not deleted.
        /// </summary>
        [Fact]
        public void AusgabeRegeln_StockCountAndPerson()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(3);
            var bewegung = new BusinessSchluesselBewegung();

            Assert.True(bewegung.SchluesselAnMitarbeiter(Ausgabe(schluessel, 5), person));
            Assert.Equal((0, 3), (Lese(schluessel).Bestand, Leihen(person).Single().Anzahl));
            // A lent key cannot be deleted (the GUI's delete goes through BusinessSchluessel).
            Assert.False(BusinessSchluessel.LoescheDatensatz(schluessel));
            Assert.NotNull(Lese(schluessel));
            Assert.Null(funktionen.KonvertToKeyEntleiheInformationen(new[] { Lese(schluessel) }));
            var leer = new KeyEntleiheInformationen { Schluessel = Lese(schluessel), Verfuegbar = 1, Anzahl = -1, AusleihDatum = DateTime.Now, RueckgabeDatum = DateTime.Now.AddDays(1) };
            Abgelehnt(bewegung.SchluesselAnMitarbeiter(leer, person), bewegung.FehlerCode, BuchungFehlerCode.KeyBelowMinStock);

            var andere = NeuerSchluessel(2);
            Abgelehnt(bewegung.SchluesselAnMitarbeiter(Ausgabe(andere, 0), person), bewegung.FehlerCode, BuchungFehlerCode.EntleiheInvalid);
            Abgelehnt(bewegung.SchluesselAnMitarbeiter(Ausgabe(andere, 1), NeuePerson(ausgetreten: true)), bewegung.FehlerCode, BuchungFehlerCode.PersonNotActiv);
            Assert.Equal(2, Lese(andere).Bestand);
            Assert.Empty(Journal(andere));
        }

        /// <summary>
        /// Rules of the key returns: a count of zero, a loan that is already returned, and all back or
        /// rebooking for a person without loans are refused with their codes.
        /// </summary>
        [Fact]
        public void RueckgabeRegeln_NothingLentNothingReturned()
        {
            var person = NeuePerson();
            var schluessel = NeuerSchluessel(2);
            var bewegung = new BusinessSchluesselBewegung();
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel, 1), person));
            var leihe = Leihen(person).Single();

            Abgelehnt(bewegung.SchluesselVonMitarbeiter(leihe, Bewegung(null, 0)), bewegung.FehlerCode, BuchungFehlerCode.ZugangBelowZero);
            Assert.True(bewegung.SchluesselVonMitarbeiter(leihe, Bewegung(null, 1)));
            Abgelehnt(bewegung.SchluesselVonMitarbeiter(leihe, Bewegung(null, 1)), bewegung.FehlerCode, BuchungFehlerCode.CouldNotEditEntleihe);
            Assert.Single(DatenbankKeySchluesselRueckgabe.AlleSchluesselRueckgabenEinerPerson(person));

            Abgelehnt(bewegung.AlleSchluesselVonMitarbeiter(person), bewegung.FehlerCode, BuchungFehlerCode.NoEntleiheKey);
            Abgelehnt(bewegung.AlleSchluesselUmbuchen(person, null), bewegung.FehlerCode, BuchungFehlerCode.NoPersonEntleihe);
            Abgelehnt(bewegung.AlleSchluesselUmbuchen(person, NeuePerson()), bewegung.FehlerCode, BuchungFehlerCode.NoEntleiheKey);
        }

        /// <summary>
        /// Rules of Zugang and Abgang: the sign of the count, the maximum stock (for the count and
        /// for the new stock), the empty key and the locked key; refused bookings leave stock and
        /// journal alone.
        /// </summary>
        [Fact]
        public void ZugangAbgangRegeln_SignMaximumAndLock()
        {
            var schluessel = NeuerSchluessel(9990);
            var bewegung = new BusinessSchluesselBewegung();
            Abgelehnt(bewegung.SchluesselZugang(Bewegung(Lese(schluessel), -1)), bewegung.FehlerCode, BuchungFehlerCode.ZugangBelowZero);
            Abgelehnt(bewegung.SchluesselZugang(Bewegung(Lese(schluessel), 0)), bewegung.FehlerCode, BuchungFehlerCode.KeyBewegungInformationenInvalid);
            Abgelehnt(bewegung.SchluesselZugang(Bewegung(Lese(schluessel), 10000)), bewegung.FehlerCode, BuchungFehlerCode.HandoutBeyondMaxStock);
            Abgelehnt(bewegung.SchluesselZugang(Bewegung(Lese(schluessel), 20)), bewegung.FehlerCode, BuchungFehlerCode.NewStockBeyondMaxStock);
            Abgelehnt(bewegung.SchluesselAbgang(Bewegung(Lese(schluessel), 1)), bewegung.FehlerCode, BuchungFehlerCode.AbgangBeyondZero);
            Assert.True(BusinessSchluessel.CollectionSperren(new[] { schluessel }).Result);
            Abgelehnt(bewegung.SchluesselAbgang(Bewegung(Lese(schluessel), -1)), bewegung.FehlerCode, BuchungFehlerCode.NotAllowedToHandOutKey);
            Assert.Equal(9990, Lese(schluessel).Bestand);
            Assert.Empty(Journal(schluessel));

            var leer = NeuerSchluessel(0);
            Abgelehnt(bewegung.SchluesselAbgang(Bewegung(Lese(leer), -1)), bewegung.FehlerCode, BuchungFehlerCode.KeyBelowMinStock);
        }

        /// <summary>
        /// The cylinder rules as BusinessZylinderBuchung applies them: more than the stock lends what is
        /// there, an empty or locked cylinder and a person who has left get nothing, the signs of Zugang
        /// and Abgang and the maximum stock hold, all back needs loans.
        /// </summary>
        [Fact]
        public void ZylinderRegeln_StockLockPersonAndSign()
        {
            var person = NeuePerson();
            var zylinder = NeuerZylinder(2);
            var bewegung = new BusinessZylinderBewegung();
            Assert.True(bewegung.ZylinderAnMitarbeiter(Ausgabe(zylinder, 4), person));
            Assert.Equal((0, 2), (Lese(zylinder).Bestand, ZylinderLeihen(person).Single().Anzahl));
            var leer = new KeyEntleiheInformationen { Zylinder = Lese(zylinder), Verfuegbar = 1, Anzahl = -1, AusleihDatum = DateTime.Now, RueckgabeDatum = DateTime.Now.AddDays(1) };
            Abgelehnt(bewegung.ZylinderAnMitarbeiter(leer, person), bewegung.FehlerCode, BuchungFehlerCode.KeyBelowMinStock);

            var andere = NeuerZylinder(9990);
            Abgelehnt(bewegung.ZylinderAnMitarbeiter(Ausgabe(andere, 1), NeuePerson(ausgetreten: true)), bewegung.FehlerCode, BuchungFehlerCode.PersonNotActiv);
            Abgelehnt(bewegung.ZylinderZugang(Bewegung(Lese(andere), 20)), bewegung.FehlerCode, BuchungFehlerCode.NewStockBeyondMaxStock);
            Abgelehnt(bewegung.ZylinderZugang(Bewegung(Lese(andere), -1)), bewegung.FehlerCode, BuchungFehlerCode.ZugangBelowZero);
            Abgelehnt(bewegung.ZylinderAbgang(Bewegung(Lese(andere), 1)), bewegung.FehlerCode, BuchungFehlerCode.AbgangBeyondZero);
            Assert.True(BusinessZylinder.CollectionSperren(new[] { andere }).Result);
            Abgelehnt(bewegung.ZylinderAnMitarbeiter(Ausgabe(andere, 1), person), bewegung.FehlerCode, BuchungFehlerCode.NotAllowedToHandOutKey);
            Abgelehnt(bewegung.ZylinderAbgang(Bewegung(Lese(andere), -1)), bewegung.FehlerCode, BuchungFehlerCode.NotAllowedToHandOutKey);
            Assert.Equal(9990, Lese(andere).Bestand);
            Assert.Empty(Journal(andere));
            Abgelehnt(bewegung.AlleZylinderVonMitarbeiter(NeuePerson()), bewegung.FehlerCode, BuchungFehlerCode.NoEntleiheCylinder);
        }
    }
}
