using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The lists the GUI reads through BusinessDaten: the main window's lists, the overview
    /// windows from its context menus and the search tasks of the list dialogs. Each task is read as Gui
    /// reads it: t.Result, then OwnCollection cast to the list type. Persons and keys are read with the free edition's
    /// cap of 15 records lifted, as the demo data fill it.
    /// </summary>
    [Collection("Business")]
    public class BusinessListenTests
    {
        private readonly BusinessStandIn standIn;

        private readonly BusinessFunktionen funktionen;

        private readonly BusinessDaten daten = new BusinessDaten();

        public BusinessListenTests(BusinessStandIn standIn)
        {
            this.standIn = standIn;
            funktionen = standIn.Funktionen;
            daten.ErrorFired += (sender, e) => standIn.Fehler.Add(e);
        }

        /// <summary>The list a task delivers, as HauptFenster.LongUpdate‹X› and FrmRelations.SetTask read it.</summary>
        private static T Liste<T>(Task<CollectionTask> task) where T : class
        {
            var ergebnis = task.Result;
            Assert.True(ergebnis.Result);
            return ergebnis.OwnCollection as T;
        }

        private static T Unbegrenzt<T>(Func<T> lesen)
        {
            T ergebnis = default(T);
            AbfragenBerichtTests.Unbegrenzt(() => ergebnis = lesen());
            return ergebnis;
        }

        private static KeyPerson Person(string name, bool ausgetreten = false)
        {
            var person = BusinessPerson.NeuePerson();
            (person.Anrede, person.Ausgetreten, person.Adresse.Name1) = ("Frau", ausgetreten, name);
            Assert.True(BusinessPerson.SchreibeDatensatz(person, false));
            return person;
        }

        private static KeySchluessel Schluessel(int bestand, string name = null)
        {
            var schluessel = BusinessSchluessel.NeueSchluessel();
            (schluessel.Bezeichnung, schluessel.Bestand, schluessel.Ausleihbar) = (name ?? "Schluessel " + Unique(), bestand, true);
            Assert.True(BusinessSchluessel.SchreibeDatensatz(schluessel, false));
            return schluessel;
        }

        private static KeyZylinder Zylinder(int bestand, string name = null)
        {
            var zylinder = BusinessZylinder.NeueZylinder();
            (zylinder.Bezeichnung, zylinder.Bestand, zylinder.Ausleihbar) = (name ?? "Zylinder " + Unique(), bestand, true);
            Assert.True(BusinessZylinder.SchreibeDatensatz(zylinder, false));
            return zylinder;
        }

        /// <summary>The loan dialog's data for a freshly read key or cylinder, lending one.</summary>
        private KeyEntleiheInformationen Ausgabe(KeyCompound artikel)
        {
            var info = (artikel is KeyZylinder z ? funktionen.KonvertToKeyEntleiheInformationen(new[] { DatenbankKeyZylinder.LeseZylinder(z.Id) })
                : funktionen.KonvertToKeyEntleiheInformationen(new[] { DatenbankKeySchluessel.LeseSchluessel(artikel.Id) })).Single();
            info.Anzahl = -1;
            return info;
        }

        /// <summary>
        /// The main window at start: after a key is lent with dates in the past, due yesterday (another one on permanent loan)
        /// and a third is booked down to zero, the due-returns list (the default range from DateTime.MinValue, as without
        /// an own start date) shows the loan with key and person named, and not the permanent loan; a range starting
        /// today leaves the overdue loan out. The zero-stock list holds the booked-out key only, the lendable list the
        /// keys with stock, and the active persons the borrower but not a person who has left.
        /// </summary>
        [Fact]
        public void Hauptfenster_ListenZeigenTermineNullbestandAktivePersonenUndAusleihbareSchluessel()
        {
            var person = Person("Listen " + Unique());
            var ausgetreten = Person("Listen " + Unique(), true);
            var faellig = Schluessel(2);
            var dauer = Schluessel(2);
            var leer = Schluessel(2);
            var gestern = DateTime.Now.AddDays(-1);

            var info = Ausgabe(faellig);
            (info.AusleihDatum, info.RueckgabeDatum) = (gestern.AddDays(-9), gestern);
            Assert.True(funktionen.SchluesselAnMitarbeiter(info, person));
            info = Ausgabe(dauer);
            (info.Dauerleihe, info.RueckgabeDatum) = (true, DateTime.MinValue);
            Assert.True(funktionen.SchluesselAnMitarbeiter(info, person));
            var abgang = new KeyBewegungInformationen { Schluessel = DatenbankKeySchluessel.LeseSchluessel(leer.Id), Anzahl = -2, AbgangGrund = 1, VorgangsDatum = DateTime.Now };
            Assert.True(funktionen.SchluesselAbgang(abgang));

            var termine = Liste<KeyEntleiheTerminCollection>(daten.GetTaskDatenTerminliste(DateTime.MinValue, DateTime.Now.AddDays(180)));
            var termin = termine.Single(t => t.AusgeliehenAn == person.Id);
            Assert.Equal((faellig.Id, faellig.Bezeichnung, person.AnredeName), (termin.AusgeliehenerArtikel, termin.ElementBezeichnung, termin.AnredeName));
            Assert.Equal(gestern.Date, termin.RueckgabeDatum.ToLocalTime().Date);
            Assert.DoesNotContain(Liste<KeyEntleiheTerminCollection>(daten.GetTaskDatenTerminliste(DateTime.Now, DateTime.Now.AddDays(180))),
                t => t.AusgeliehenAn == person.Id);

            var nullBestand = Unbegrenzt(() => Liste<KeySchluesselCollection>(daten.GetTaskDatenNullBestandSchluessel)).Select(s => s.Id).ToList();
            Assert.Contains(leer.Id, nullBestand);
            Assert.DoesNotContain(faellig.Id, nullBestand);
            var ausleihbar = Unbegrenzt(() => Liste<KeySchluesselExtendedCollection>(daten.GetTaskDatenAlleAusleihbarenSchluesselExtended));
            Assert.Equal(1, ausleihbar.Single(s => s.Schluessel.Id == faellig.Id).Bestand);
            Assert.Contains(ausleihbar, s => s.Schluessel.Id == dauer.Id);
            Assert.DoesNotContain(ausleihbar, s => s.Schluessel.Id == leer.Id);

            var personen = Unbegrenzt(() => Liste<KeyPersonCollection>(daten.GetTaskDatenAlleAktivePersonen)).Select(p => p.Id).ToList();
            Assert.Contains(person.Id, personen);
            Assert.DoesNotContain(ausgetreten.Id, personen);
            Assert.Empty(standIn.Fehler);
        }

        /// <summary>
        /// The overview windows of the context menus, fed with the records the main window's lists hold (the key of a
        /// lendable-list row, a zero-stock key, a person of the active list): "Wer hat den Schlüssel X" names each
        /// borrower with the count, also for a key lent down to zero; "Schließt welche Zylinder" lists the cylinders
        /// assigned to the key; "Hat welche Schlüssel / Zylinder" lists the person's loans of each kind. A returned
        /// key drops out of its list.
        /// </summary>
        [Fact]
        public void Uebersicht_WerHatSchluesselSchliesstWelcheZylinderUndWasHatEinePerson()
        {
            var erste = Person("Uebersicht " + Unique());
            var zweite = Person("Uebersicht " + Unique());
            var schluessel = Schluessel(3);
            var einzeln = Schluessel(1);
            var zylinder = Zylinder(2);
            var zuordnung = new BusinessZuordnungenSchluessel();
            var zylinderA = Zylinder(1);
            var zylinderB = Zylinder(1);
            Assert.True(zuordnung.SchluesselZuZylinderZuordnen(schluessel, zylinderA));
            Assert.True(zuordnung.SchluesselZuZylinderZuordnen(schluessel, zylinderB));
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel), erste));
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(schluessel), zweite));
            Assert.True(funktionen.SchluesselAnMitarbeiter(Ausgabe(einzeln), erste));
            Assert.True(funktionen.ZylinderAnMitarbeiter(Ausgabe(zylinder), erste));

            var zeile = Unbegrenzt(() => Liste<KeySchluesselExtendedCollection>(daten.GetTaskDatenAlleAusleihbarenSchluesselExtended))
                .Single(s => s.Schluessel.Id == schluessel.Id).Schluessel;
            var nullZeile = Unbegrenzt(() => Liste<KeySchluesselCollection>(daten.GetTaskDatenNullBestandSchluessel)).Single(s => s.Id == einzeln.Id);
            var person = Unbegrenzt(() => Liste<KeyPersonCollection>(daten.GetTaskDatenAlleAktivePersonen)).Single(p => p.Id == erste.Id);

            var werHat = Liste<KeyEntleiheInformationenCollection>(daten.GetTaskDatenAlleEntleihenVonSchluesselX(zeile));
            Assert.Equal(new[] { (erste.AnredeName, 1), (zweite.AnredeName, 1) }.OrderBy(p => p.Item1),
                werHat.Select(e => (e.PersonAnredeName, e.Anzahl)).OrderBy(p => p.Item1));
            Assert.Equal(new[] { erste.AnredeName }, Liste<KeyEntleiheInformationenCollection>(daten.GetTaskDatenAlleEntleihenVonSchluesselX(nullZeile)).Select(e => e.PersonAnredeName));

            Assert.Equal(new[] { zylinderA.Id, zylinderB.Id }.OrderBy(id => id),
                Liste<KeyZylinderCollection>(daten.GetTaskDatenAlleZylinderEinesSchluessel(zeile)).Select(z => z.Id).OrderBy(id => id));
            Assert.Empty(Liste<KeyZylinderCollection>(daten.GetTaskDatenAlleZylinderEinesSchluessel(nullZeile)));

            var hatSchluessel = Liste<KeyEntleiheInformationenCollection>(daten.GetTaskDatenAlleSchluesselEntleiheInformationenEinerPerson(person));
            Assert.Equal(new[] { schluessel.Bezeichnung, einzeln.Bezeichnung }.OrderBy(b => b), hatSchluessel.Select(e => e.SchluesselBezeichnung).OrderBy(b => b));
            var hatZylinder = Liste<KeyEntleiheInformationenCollection>(daten.GetTaskDatenAlleZylinderEntleiheInformationenEinerPerson(person));
            Assert.Equal(new[] { (zylinder.Bezeichnung, 1) }, hatZylinder.Select(e => (e.ZylinderBezeichnung, e.Anzahl)));

            var leihe = DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihenEinerPerson(zweite).Single();
            Assert.True(funktionen.SchluesselVonMitarbeiter(leihe, new KeyBewegungInformationen { Anzahl = 1, VorgangsDatum = DateTime.Now }));
            Assert.Equal(new[] { erste.AnredeName }, Liste<KeyEntleiheInformationenCollection>(daten.GetTaskDatenAlleEntleihenVonSchluesselX(zeile)).Select(e => e.PersonAnredeName));
            Assert.Empty(Liste<KeyEntleiheInformationenCollection>(daten.GetTaskDatenAlleSchluesselEntleiheInformationenEinerPerson(zweite)));
            Assert.Empty(standIn.Fehler);
        }

        /// <summary>
        /// What a list window gets when there is nothing to show: a search with no match completes with Result true and
        /// an empty list; a read the data layer refuses (no search text, no key) also completes with Result true, as
        /// LongGetCollection always sets it, but with no list, which the windows' "as" cast turns into null. Key groups
        /// outside the group edition start no task at all (the main window's "?." skips it).
        /// </summary>
        [Fact]
        public void CollectionTask_KeinTrefferIstLeerEineAbgelehnteAbfrageOhneListe()
        {
            Assert.Empty(Liste<KeyPersonCollection>(daten.GetTaskDatenAllePersonenMit("kein Treffer " + Unique())));

            foreach (var task in new[] { daten.GetTaskDatenAllePersonenMit(null), daten.GetTaskDatenAlleSchluesselMit(null),
                daten.GetTaskDatenAlleEntleihenVonSchluesselX(null), daten.GetTaskDatenAlleZylinderEinesSchluessel(null) })
            {
                var ergebnis = task.Result;
                Assert.True(ergebnis.Result);
                Assert.Null(ergebnis.OwnCollection);
            }

            Assert.False(KeyMainVorgaben.HasGroupFeatures);
            Assert.Null(daten.GetTaskDatenAlleSchluesselgruppen);
            Assert.Null(daten.GetTaskDatenAlleSchluesselgruppenMit("x"));
            Assert.Empty(standIn.Fehler);
        }
    }
}
