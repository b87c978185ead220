using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;
using Code = Rennorex.Schluesselverwaltung.Entitaeten.ZuordnungFehlercode;
using static Rennorex.Schluesselverwaltung.Tests.AbfragenBerichtTests;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Master data and assignments as the GUI's Funktionen classes run them through the business layer.
    /// </summary>
    [Collection("Business")]
    public class BusinessStammdatenTests
    {
        /// <summary>
        /// Supplied by xUnit through the constructor for the "Business" collection; its Funktionen
        /// object runs the list assignments and its Fehler list gathers every reported error.
        /// </summary>
        private readonly BusinessStandIn standIn;

        /// <summary>
        /// xUnit builds a new test class instance for each fact, so each fact gets its own
        /// BusinessDaten with one handler attached.
        /// </summary>
        private readonly BusinessDaten daten = new BusinessDaten();

        public BusinessStammdatenTests(BusinessStandIn standIn)
        {
            this.standIn = standIn;
            // Sends every error event into the shared list, so the Assert.Empty(standIn.Fehler) at
            // the end of a fact also catches errors from the dialog list loads, which return no
            // failure flag of their own.
            daten.ErrorFired += (sender, e) => standIn.Fehler.Add(e);
        }

        /// <summary>
        /// Sets a property by its name through reflection. The null-conditional skips types that
        /// lack the property, so Neu can try Bezeichnung, Kurzbezeichnung and Bemerkung on every
        /// entity type; a type without Kurzbezeichnung simply keeps it unset.
        /// </summary>
        private static void Setze(KeyCompound satz, string feld, object wert)
        {
            satz.GetType().GetProperty(feld)?.SetValue(satz, wert);
        }

        /// <summary>
        /// Has no null guard, so a type without the named property throws here. Stammdaten reads
        /// Bemerkung through it, so every type passed there must have that property.
        /// </summary>
        private static object Lies(KeyCompound satz, string feld)
        {
            return satz.GetType().GetProperty(feld).GetValue(satz);
        }

        /// <summary>
        /// A record as the edit dialog hands it back for a new one: the fields filled in, saved with create false as the GUI does.
        /// </summary>
        private static T Neu<T>(Func<T> neu, Func<T, bool, bool> schreibe) where T : KeyCompound
        {
            // For Stammdaten this is a clone of Neue‹X›'s blank record, so the blank one stays
            // unchanged for the history step.
            var satz = neu();
            foreach (var feld in new[] { "Bezeichnung", "Kurzbezeichnung", "Bemerkung" })
            {
                // Each field gets "S" followed by the value of Unique(), so records made in the
                // same run carry different texts.
                Setze(satz, feld, "S" + Unique());
            }
            if (satz is KeyPerson person)
            {
                // Persons also need a name in their address; this assumes NeuePerson returns a
                // record whose Adresse is not null.
                person.Adresse.Name1 = "Name " + Unique();
            }
            // Asserting here makes a failed write stop at the point where the record was made, not
            // at a later lookup.
            Assert.True(schreibe(satz, false));
            // Callers use the returned record's Id to reload and to build assignments, so the
            // write must have given the record its Id.
            return satz;
        }

        /// <summary>
        /// One shorthand per type: each call creates, fills and stores a new record and returns it.
        /// </summary>
        private static KeyLiegenschaft Liegenschaft() => Neu(BusinessLiegenschaft.NeueLiegenschaft, BusinessLiegenschaft.SchreibeDatensatz);
        private static KeyAnlage Anlage() => Neu(BusinessAnlage.NeueAnlage, BusinessAnlage.SchreibeDatensatz);
        private static KeyObjekt Objekt() => Neu(BusinessObjekt.NeueObjekt, BusinessObjekt.SchreibeDatensatz);
        private static KeySchliessanlage Schliessanlage() => Neu(BusinessSchliessanlage.NeueSchliessanlage, BusinessSchliessanlage.SchreibeDatensatz);
        private static KeyTuer Tuer() => Neu(BusinessTuer.NeueTuer, BusinessTuer.SchreibeDatensatz);
        private static KeyZylinder Zylinder() => Neu(BusinessZylinder.NeueZylinder, BusinessZylinder.SchreibeDatensatz);
        private static KeySchluessel Schluessel() => Neu(BusinessSchluessel.NeueSchluessel, BusinessSchluessel.SchreibeDatensatz);
        private static KeySchluesselkasten Kasten() => Neu(BusinessSchluesselkasten.NeueSchluesselkasten, BusinessSchluesselkasten.SchreibeDatensatz);
        private static KeyPerson Person() => Neu(BusinessPerson.NeuePerson, BusinessPerson.SchreibeDatensatz);
        private static KeyLageplan Lageplan() => Neu(BusinessLageplan.NeuerLageplan, BusinessLageplan.SchreibeDatensatz);

        private static string[] Ids(IEnumerable<KeyCompound> liste)
        {
            // The Ids are sorted so that comparisons do not depend on the order in which the
            // database returns records.
            return liste.Select(satz => satz.Id).OrderBy(id => id).ToArray();
        }

        /// <summary>
        /// The cast selects the IEnumerable overload; without it the call would resolve to this
        /// params method again.
        /// </summary>
        private static string[] Ids(params KeyCompound[] saetze) => Ids((IEnumerable<KeyCompound>)saetze);

        /// <summary>
        /// New, change and delete of one entity type as Funktionen‹X› runs them: Neue‹X›, the dialog's copy saved with
        /// SchreibeDatensatz, a history entry for each step, LoescheDatensatz.
        /// </summary>
        private static void Stammdaten<T>(Func<T> neu, Func<T, bool, bool> schreibe, Func<string, T> lade,
            Func<T, T, KeyEintragstyp, bool> historie, Func<KeyCompound, bool> loesche) where T : KeyCompound
        {
            // The blank record from Neue‹X› is kept as the old state for the creation entry,
            // matching what the GUI passes.
            var vorlage = neu();
            var satz = Neu(() => PropertyHelper.Clone(vorlage), schreibe);
            // The new entry is built from the blank record to the saved one, so every filled field
            // counts as changed.
            Assert.True(historie(vorlage, satz, KeyEintragstyp.EintragstypNeuAnlage));
            // Reloading from the store shows that the write persisted, and it gives an independent
            // old state for the change step.
            var alt = lade(satz.Id);
            Assert.Equal(Lies(satz, "Bemerkung"), Lies(alt, "Bemerkung"));

            // The change goes onto a clone so that alt keeps the stored values, and the history
            // diff at the change step sees exactly one changed field.
            var geaendert = PropertyHelper.Clone(alt);
            Setze(geaendert, "Bemerkung", "geaendert");
            if (geaendert is KeySchluesselkasten kasten)
            {
                // The responsible person's remark keeps a history field of its own.
                kasten.Verantwortlich.Bemerkung = "geaendert";
            }
            Assert.True(schreibe(geaendert, false));
            Assert.True(historie(alt, geaendert, KeyEintragstyp.EintragstypVeraenderung));
            // A fresh load confirms that the change reached the store and not just the object in
            // memory.
            Assert.Equal("geaendert", Lies(lade(satz.Id), "Bemerkung"));
            // A save without a change, and no new state outside a delete, record nothing.
            Assert.True(historie(geaendert, PropertyHelper.Clone(geaendert), KeyEintragstyp.EintragstypVeraenderung));
            Assert.True(historie(geaendert, null, KeyEintragstyp.EintragstypVeraenderung));

            // The changed record is deleted, so the delete entry records the state after the
            // change.
            Assert.True(loesche(geaendert));
            Assert.True(historie(geaendert, null, KeyEintragstyp.EintragstypLoeschung));
            // After a delete, LadeDatensatz returns null for the Id instead of throwing.
            Assert.Null(lade(satz.Id));
            // All history entries that carry the record's Id, across every step above.
            var eintraege = DatenbankKeyHistorie.AlleHistorienMit(satz.Id);
            // Exactly three entries are expected, which also proves that the two calls before the
            // delete added none. Because OrderBy sorts by the enum's underlying value, this
            // expected order means Loeschung < Veraenderung < NeuAnlage in KeyEintragstyp.
            Assert.Equal(new[] { KeyEintragstyp.EintragstypLoeschung, KeyEintragstyp.EintragstypVeraenderung, KeyEintragstyp.EintragstypNeuAnlage },
                eintraege.Select(h => h.Typ).OrderBy(t => t).ToArray());
            // Each entry carries the user and a barcode of its own; the change holds the changed fields only,
            // the delete no new state.
            Assert.All(eintraege, h => Assert.Equal(Datenfunktionen.GetCurrentUserName(), h.Username));
            // Three distinct barcodes among three entries means that no two entries share one.
            Assert.Equal(3, eintraege.Select(h => h.Barcode).Distinct().Count());
            // Single also asserts that there is exactly one change entry.
            var aenderung = eintraege.Single(h => h.Typ == KeyEintragstyp.EintragstypVeraenderung);
            // The field names are compared in stored order. The key cabinet adds its responsible
            // person's remark under a "Verantwortlich_" prefix; all other types list only the
            // remark.
            Assert.Equal(geaendert is KeySchluesselkasten ? new[] { "HistorieFeldBemerkung", "Verantwortlich_HistorieFeldBemerkung" } : new[] { "HistorieFeldBemerkung" },
                aenderung.After.Names.ToArray());
            Assert.Equal("geaendert", aenderung.After["HistorieFeldBemerkung"].AsString);
            // The delete entry's SetAfter is empty, so the history holds no state after a
            // deletion.
            Assert.Empty(eintraege.Single(h => h.Typ == KeyEintragstyp.EintragstypLoeschung).SetAfter);
        }

        /// <summary>
        /// Every master-data type: a new record is stored, changed and gone after delete, and its history holds the
        /// new, change and delete entries under its Id (the new entry although the GUI passes Neue‹X›'s blank record as
        /// the old state), each with the user, its own barcode and only the changed fields; a save without a change
        /// records nothing.
        /// </summary>
        [Fact]
        public void Stammdaten_WerdenAngelegtGeaendertUndGeloeschtMitHistorie()
        {
            // Each call runs on fresh records, and every type is fully deleted before the next one
            // starts.
            Stammdaten(BusinessLiegenschaft.NeueLiegenschaft, BusinessLiegenschaft.SchreibeDatensatz, BusinessLiegenschaft.LadeDatensatz, BusinessLiegenschaft.ErstelleDatensatzHistorie, BusinessLiegenschaft.LoescheDatensatz);
            Stammdaten(BusinessObjekt.NeueObjekt, BusinessObjekt.SchreibeDatensatz, BusinessObjekt.LadeDatensatz, BusinessObjekt.ErstelleDatensatzHistorie, BusinessObjekt.LoescheDatensatz);
            Stammdaten(BusinessAnlage.NeueAnlage, BusinessAnlage.SchreibeDatensatz, BusinessAnlage.LadeDatensatz, BusinessAnlage.ErstelleDatensatzHistorie, BusinessAnlage.LoescheDatensatz);
            Stammdaten(BusinessSchliessanlage.NeueSchliessanlage, BusinessSchliessanlage.SchreibeDatensatz, BusinessSchliessanlage.LadeDatensatz, BusinessSchliessanlage.ErstelleDatensatzHistorie, BusinessSchliessanlage.LoescheDatensatz);
            Stammdaten(BusinessTuer.NeueTuer, BusinessTuer.SchreibeDatensatz, BusinessTuer.LadeDatensatz, BusinessTuer.ErstelleDatensatzHistorie, BusinessTuer.LoescheDatensatz);
            Stammdaten(BusinessZylinder.NeueZylinder, BusinessZylinder.SchreibeDatensatz, BusinessZylinder.LadeDatensatz, BusinessZylinder.ErstelleDatensatzHistorie, BusinessZylinder.LoescheDatensatz);
            Stammdaten(BusinessSchluessel.NeueSchluessel, BusinessSchluessel.SchreibeDatensatz, BusinessSchluessel.LadeDatensatz, BusinessSchluessel.ErstelleDatensatzHistorie, BusinessSchluessel.LoescheDatensatz);
            // Schluesselgruppe is loaded straight from its Datenbank class, since its
            // LadeDatensatz is not used; the lambda adapts that call to the Func<string, T> shape.
            Stammdaten(BusinessSchluesselgruppe.NeueSchluesselgruppe, BusinessSchluesselgruppe.SchreibeDatensatz, id => DatenbankKeySchluesselgruppe.LeseSchluesselgruppe(id), BusinessSchluesselgruppe.ErstelleDatensatzHistorie, BusinessSchluesselgruppe.LoescheDatensatz);
            Stammdaten(BusinessSchluesselkasten.NeueSchluesselkasten, BusinessSchluesselkasten.SchreibeDatensatz, BusinessSchluesselkasten.LadeDatensatz, BusinessSchluesselkasten.ErstelleDatensatzHistorie, BusinessSchluesselkasten.LoescheDatensatz);
            Stammdaten(BusinessPerson.NeuePerson, BusinessPerson.SchreibeDatensatz, BusinessPerson.LadeDatensatz, BusinessPerson.ErstelleDatensatzHistorie, BusinessPerson.LoescheDatensatz);
            Stammdaten(BusinessLageplan.NeuerLageplan, BusinessLageplan.SchreibeDatensatz, BusinessLageplan.LadeDatensatz, BusinessLageplan.ErstelleDatensatzHistorie, BusinessLageplan.LoescheDatensatz);
            // Checked once, after all types, because the error handler only collects errors and
            // does not fail a call by itself.
            Assert.Empty(standIn.Fehler);
        }

        /// <summary>
        /// One assignment dialog run twice as Funktionen‹X›.…Zuordnen does: the parent's checked list (BusinessDaten),
        /// the chosen children ticked and the list handed to BusinessFunktionen.Liste…Zuordnen; then the children the
        /// program shows for the parent. The second run, with only the third child ticked, replaces the first.
        /// </summary>
        private static void ListeZuordnen<T>(KeyCompound[] kinder, Func<Task<CollectionTask>> dialog,
            Func<IEnumerable<T>, Task<bool>> zuordnen, Func<IEnumerable<KeyCompound>> gelesen) where T : KeyCompound
        {
            // T is a Key‹X›Checked type; its IsChecked property is found by reflection because the
            // twelve checked types are handled through one generic helper.
            var haken = typeof(T).GetProperty("IsChecked");
            // Each call loads the dialog list again and blocks on the task's Result, so every read
            // sees the current stored state and not an earlier list. The helper needs at least
            // three children.
            Func<IEnumerable<T>> liste = () => (IEnumerable<T>)dialog().Result.OwnCollection;
            // The first run picks children 0 and 1, the second run only child 2; both are sorted
            // Id arrays, so they compare directly with Ids(...).
            foreach (var auswahl in new[] { Ids(kinder[0], kinder[1]), Ids(kinder[2]) })
            {
                Unbegrenzt(() =>
                {
                    // The list is loaded fresh inside each run, as the dialog would do when it
                    // opens.
                    var eintraege = liste().ToList();
                    // Every entry is set, not only the chosen ones, so the second run unticks
                    // children 0 and 1; that is how it replaces the first.
                    eintraege.ForEach(eintrag => haken.SetValue(eintrag, auswahl.Contains(eintrag.Id)));
                    // The list assignment returns a task; Result waits for it to finish before
                    // anything is read back.
                    Assert.True(zuordnen(eintraege).Result);
                    // Reopening the dialog list must tick exactly the chosen children. Because the
                    // parent was made for this test, no other record may show as ticked.
                    Assert.Equal(auswahl, Ids(liste().Where(eintrag => (bool)haken.GetValue(eintrag))));
                });
                // The data-layer query is checked outside the wrapped block; after the second run
                // it must return only child 2.
                Assert.Equal(auswahl, Ids(gelesen()));
            }
        }

        /// <summary>
        /// The twelve list assignments of the GUI: the parent shows the children ticked, in its checked list and
        /// in the list the program reads for it, and a second assignment replaces the first.
        /// </summary>
        [Fact]
        public void ListenZuordnung_ZeigtDieGehaktenKinderBeimElternsatzUndErsetztDieVorige()
        {
            var f = standIn.Funktionen;
            var liegenschaft = Liegenschaft();
            ListeZuordnen(new[] { Anlage(), Anlage(), Anlage() }, () => daten.GetTaskDatenAlleZuordnungenAnlagenEinerLiegenschaft(liegenschaft),
                (IEnumerable<KeyAnlageChecked> l) => f.ListeAnlagenEinerLiegenschaftZuordnen(l, liegenschaft), () => DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(liegenschaft));
            var anlage = Anlage();
            ListeZuordnen(new[] { Objekt(), Objekt(), Objekt() }, () => daten.GetTaskDatenAlleZuordnungenObjekteEinerAnlage(anlage),
                (IEnumerable<KeyObjektChecked> l) => f.ListeObjekteEinerAnlageZuordnen(l, anlage), () => DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlage));
            // This Objekt is the parent for five assignments; they use different child types, so
            // each list sees only its own children.
            var objekt = Objekt();
            ListeZuordnen(new[] { Person(), Person(), Person() }, () => daten.GetTaskDatenAlleZuordnungenPersonenEinesObjekts(objekt),
                (IEnumerable<KeyPersonChecked> l) => f.ListePersonenEinemObjektZuordnen(l, objekt), () => DatenbankKeyPerson.AllePersonEinesObjekts(objekt));
            ListeZuordnen(new[] { Schliessanlage(), Schliessanlage(), Schliessanlage() }, () => daten.GetTaskDatenAlleZuordnungenSchliessanlagenEinesObjekts(objekt),
                (IEnumerable<KeySchliessanlageChecked> l) => f.ListeSchliessanlagenEinemObjektZuordnen(l, objekt), () => DatenbankKeySchliessanlage.AlleSchliessanlagenEinesObjekts(objekt));
            ListeZuordnen(new[] { Schluessel(), Schluessel(), Schluessel() }, () => daten.GetTaskDatenAlleZuordnungenSchluesselEinesObjekts(objekt),
                (IEnumerable<KeySchluesselChecked> l) => f.ListeSchluesselEinemObjektZuordnen(l, objekt), () => DatenbankKeySchluessel.AlleSchluesselEinesObjekt(objekt));
            ListeZuordnen(new[] { Kasten(), Kasten(), Kasten() }, () => daten.GetTaskDatenAlleZuordnungenSchluesselkastenEinesObjekts(objekt),
                (IEnumerable<KeySchluesselkastenChecked> l) => f.ListeSchluesselkastenEinemObjektZuordnen(l, objekt), () => DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesObjekts(objekt));
            ListeZuordnen(new[] { Tuer(), Tuer(), Tuer() }, () => daten.GetTaskDatenAlleZuordnungenTuerenEinesObjekts(objekt),
                (IEnumerable<KeyTuerChecked> l) => f.ListeTuerenEinemObjektZuordnen(l, objekt), () => DatenbankKeyTuer.AlleTuerenEinesObjekts(objekt));
            var kasten = Kasten();
            ListeZuordnen(new[] { Schluessel(), Schluessel(), Schluessel() }, () => daten.GetTaskDatenAlleZuordnungenSchluesselEinesSchluesselkasten(kasten),
                (IEnumerable<KeySchluesselChecked> l) => f.ListeSchluesselEinemSchluesselkastenZuordnen(l, kasten), () => DatenbankKeySchluessel.AlleSchluesselEinesSchluesselkastens(kasten).Select(plus => plus.Schluessel));
            var zylinder = Zylinder();
            ListeZuordnen(new[] { Schluessel(), Schluessel(), Schluessel() }, () => daten.GetTaskDatenAlleZuordnungenSchluesselEinesZylinder(zylinder),
                (IEnumerable<KeySchluesselChecked> l) => f.ListeSchluesselEinemZylinderZuordnen(l, zylinder), () => DatenbankKeySchluessel.AlleSchluesselEinesZylinders(zylinder));
            // This locking system is the parent of both keys and cylinders, two separate lists
            // that do not affect each other.
            var schliessanlage = Schliessanlage();
            ListeZuordnen(new[] { Schluessel(), Schluessel(), Schluessel() }, () => daten.GetTaskDatenAlleZuordnungenSchluesselEinerSchliessanlage(schliessanlage),
                (IEnumerable<KeySchluesselChecked> l) => f.ListeSchluesselEinerSchliessanlageZuordnen(l, schliessanlage), () => DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(schliessanlage));
            ListeZuordnen(new[] { Zylinder(), Zylinder(), Zylinder() }, () => daten.GetTaskDatenAlleZuordnungenZylinderEinerSchliessanlage(schliessanlage),
                (IEnumerable<KeyZylinderChecked> l) => f.ListeZylinderEinerSchliessanlageZuordnen(l, schliessanlage), () => DatenbankKeyZylinder.AlleZylinderEinerSchliessanlage(schliessanlage));
            var tuer = Tuer();
            ListeZuordnen(new[] { Zylinder(), Zylinder(), Zylinder() }, () => daten.GetTaskDatenAlleZuordnungenZylinderEinerTuer(tuer),
                (IEnumerable<KeyZylinderChecked> l) => f.ListeZylinderEinerTuerZuordnen(l, tuer), () => DatenbankKeyZylinder.AlleZylinderEinerTuer(tuer));
            // Any error raised by the twelve dialog loads would show up here.
            Assert.Empty(standIn.Fehler);
        }
        /// <summary>
        /// Each BusinessZuordnungen‹X› class stores its pair with the parent on the left, as the lists the program shows
        /// read them (both ways for keys with cylinders and cabinets); assigning the same pair again writes nothing.
        /// </summary>
        [Fact]
        public void EinzelZuordnungen_SindInDenListenDerElternsaetzeZuSehen()
        {
            var liegenschaft = Liegenschaft();
            var anlage = Anlage();
            var objekt = Objekt();
            var person = Person();
            var lageplan = Lageplan();
            var schliessanlage = Schliessanlage();
            var kasten = Kasten();
            var tuer = Tuer();
            var zylinder = Zylinder();
            var schluessel = Schluessel();
            // These two instances are each reused for several pairs, so one instance can assign
            // more than one pair in a row.
            var zuTuer = new BusinessZuordnungenTuer();
            var zuSchluessel = new BusinessZuordnungenSchluessel();

            // Each call takes the child first and the parent second; the reads below then look for
            // the child under the parent.
            Assert.True(new BusinessZuordnungenAnlage().AnlageZuLiegenschaftZuordnen(anlage, liegenschaft));
            Assert.True(new BusinessZuordnungenObjekt().ObjektZuAnlageZuordnen(objekt, anlage));
            Assert.True(new BusinessZuordnungenPerson().PersonZuObjektZuordnen(person, objekt));
            Assert.True(new BusinessZuordnungenLageplan().LageplanZuObjektZuordnen(lageplan, objekt));
            Assert.True(new BusinessZuordnungenSchliessanlage().SchliessanlageZuObjektZuordnen(schliessanlage, objekt));
            Assert.True(new BusinessZuordnungenSchluesselkasten().SchluesselkastenZuObjektZuordnen(kasten, objekt));
            Assert.True(zuTuer.TuerZuObjektZuordnen(tuer, objekt));
            Assert.True(zuTuer.TuerZuSchliessanlageZuordnen(tuer, schliessanlage));
            Assert.True(zuTuer.TuerZuSchluesselkastenZuordnen(tuer, kasten));
            Assert.True(new BusinessZuordnungenZylinder().ZylinderZuTuerZuordnen(zylinder, tuer));
            Assert.True(new BusinessZuordnungenZylinder().ZylinderZuSchliessanlageZuordnen(zylinder, schliessanlage));
            Assert.True(zuSchluessel.SchluesselZuZylinderZuordnen(schluessel, zylinder));
            Assert.True(zuSchluessel.SchluesselZuSchliessanlageZuordnen(schluessel, schliessanlage));
            Assert.True(zuSchluessel.SchluesselZuSchluesselkastenZuordnen(schluessel, kasten));
            Assert.True(zuSchluessel.SchluesselZuSchluesselkastenZuordnen(schluessel, kasten)); // found, not written again

            Assert.Equal(Ids(anlage), Ids(DatenbankKeyAnlage.AlleAnlagenEinerLiegenschaft(liegenschaft)));
            Assert.Equal(Ids(objekt), Ids(DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlage)));
            Assert.Equal(Ids(person), Ids(DatenbankKeyPerson.AllePersonEinesObjekts(objekt)));
            Assert.Equal(Ids(lageplan), Ids(DatenbankKeyLageplan.AlleLageplaeneEinesObjekts(objekt)));
            Assert.Equal(Ids(schliessanlage), Ids(DatenbankKeySchliessanlage.AlleSchliessanlagenEinesObjekts(objekt)));
            Assert.Equal(Ids(kasten), Ids(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesObjekts(objekt)));
            Assert.Equal(Ids(tuer), Ids(DatenbankKeyTuer.AlleTuerenEinesObjekts(objekt)));
            // The cylinder is checked from the door, the locking system and the key, so its
            // assignments are visible from every parent side.
            Assert.Equal(Ids(zylinder), Ids(DatenbankKeyZylinder.AlleZylinderEinerTuer(tuer)));
            Assert.Equal(Ids(zylinder), Ids(DatenbankKeyZylinder.AlleZylinderEinerSchliessanlage(schliessanlage)));
            // The reverse direction: the cylinders shown for a key come from the pair that
            // SchluesselZuZylinderZuordnen stored.
            Assert.Equal(Ids(zylinder), Ids(DatenbankKeyZylinder.AlleZylinderEinesSchluessel(schluessel)));
            Assert.Equal(Ids(schluessel), Ids(DatenbankKeySchluessel.AlleSchluesselEinesZylinders(zylinder)));
            Assert.Equal(Ids(schluessel), Ids(DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(schliessanlage)));
            Assert.Equal(Ids(schluessel), Ids(DatenbankKeySchluessel.AlleSchluesselEinesSchluesselkastens(kasten).Select(plus => plus.Schluessel)));
            // The reverse direction for cabinets: the key's cabinets come from the same pair as
            // the list above.
            Assert.Equal(Ids(kasten), Ids(DatenbankKeySchluesselkasten.AlleSchluesselkastenEinesSchluessel(schluessel)));
            // No list reads the doors of a locking system or key cabinet yet; their root stands on the left.
            Assert.Equal(new[] { tuer.Id }, DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.TuerSchliessanlage, schliessanlage.Id).Select(z => z.RechterWert));
            Assert.Equal(new[] { tuer.Id }, DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.TuerSchluesselkasten, kasten.Id).Select(z => z.RechterWert));
            // One pair after two identical calls shows that the second call at 244 wrote nothing.
            Assert.Single(DatenbankKeyZuordnung.ListeZuordnungenEinesParent(KeyMatrix.SchluesselSchluesselkasten, kasten.Id));
            // The single assignments go through no dialog list, so any error here comes from the
            // business calls themselves.
            Assert.Empty(standIn.Fehler);
        }

        /// <summary>
        /// Deleting a record as the GUI does (LoescheDatensatz) takes its assignments on both sides with it and leaves
        /// other records' alone; LoescheZuordnungEinesSatzes does the same for a record that stays, LoescheZuordnung
        /// removes one pair. Null or empty values are refused with the codes the class sets.
        /// </summary>
        [Fact]
        public void Loeschen_EntferntDieZuordnungenEinesSatzesOderEinesPaares()
        {
            var anlage = Anlage();
            var objekt = Objekt();
            var anderes = Objekt();
            var person = Person();
            var zweite = Person();
            // Both objects hang under the same Anlage, and the first person is assigned to both,
            // so deleting one object has pairs on both of its sides to remove.
            foreach (var o in new[] { objekt, anderes })
            {
                Assert.True(BusinessObjekt.EinerAnlageZuordnen(o, anlage));
                Assert.True(BusinessPerson.EinemObjektZuordnen(person, o));
            }
            // The second person belongs only to the object that stays, as a control that deletes
            // leave alone.
            Assert.True(BusinessPerson.EinemObjektZuordnen(zweite, anderes));
            // The object to be deleted has two pairs, one with the Anlage above it and one with
            // the person below it.
            Assert.Equal(2, DatenbankKeyZuordnung.AlleZuordnungenMit(objekt.Id).Count);

            // Deleting through LoescheDatensatz must remove both of those pairs along with the
            // record.
            Assert.True(BusinessObjekt.LoescheDatensatz(objekt));
            Assert.Empty(DatenbankKeyZuordnung.AlleZuordnungenMit(objekt.Id));
            // The other object's pair with the same Anlage survives.
            Assert.Equal(Ids(anderes), Ids(DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlage)));
            // The first person keeps its pair with the surviving object; only pairs that named the
            // deleted one went away.
            Assert.Equal(Ids(person, zweite), Ids(DatenbankKeyPerson.AllePersonEinesObjekts(anderes)));

            // Fehlercode is kept on this instance and read after each call.
            var zuordnungen = new BusinessZuordnungen();
            // Removes every pair of the person. The check at 297 shows the record itself stays in
            // place.
            Assert.True(zuordnungen.LoescheZuordnungEinesSatzes(person));
            Assert.Equal(Code.None, zuordnungen.Fehlercode);
            // Only the second person remains under the surviving object.
            Assert.Equal(Ids(zweite), Ids(DatenbankKeyPerson.AllePersonEinesObjekts(anderes)));
            Assert.NotNull(BusinessPerson.LadeDatensatz(person.Id));
            // A null record is refused with NotDeleted, not with a null-specific code.
            Assert.False(zuordnungen.LoescheZuordnungEinesSatzes(null));
            Assert.Equal(Code.NotDeleted, zuordnungen.Fehlercode);

            // A null left value, a null right value and an empty right value all give
            // ZuordnungIsNull.
            foreach (var (links, rechts) in new[] { (null, anderes.Id), (anlage.Id, null), (anlage.Id, "") })
            {
                Assert.False(zuordnungen.LoescheZuordnung(links, rechts));
                Assert.Equal(Code.ZuordnungIsNull, zuordnungen.Fehlercode);
            }
            // Parent on the left, child on the right, matching the order in which the pair was
            // stored.
            Assert.True(zuordnungen.LoescheZuordnung(anlage.Id, anderes.Id));
            Assert.Equal(Code.None, zuordnungen.Fehlercode);
            // Only this one pair is removed: the Anlage has no objects left, while the object's
            // pair with the second person stays.
            Assert.Empty(DatenbankKeyObjekt.AlleObjekteEinerAnlage(anlage));
            Assert.Equal(Ids(zweite), Ids(DatenbankKeyPerson.AllePersonEinesObjekts(anderes)));
        }

        /// <summary>
        /// A missing record: each builder of BusinessZuordnungen returns null with the code it sets (a missing Objekt is
        /// reported as PersonIsNull, a missing Person as ObjektIsNull), and the next good call resets it; the list builders
        /// start no task and the single ones return false.
        /// </summary>
        [Fact]
        public void Zuordnen_OhneSatz_GibtDenFehlercode()
        {
            // One instance for all cases, so each call must set Fehlercode afresh, not keep the
            // code of an earlier call.
            var z = new BusinessZuordnungen();
            // A bare record with only an Id is enough for the builders to make a pair.
            var s = new KeyCompound { Id = "satz" };
            // Each builder is tried with one side null; the expected code shows which argument it
            // checks for each position.
            var faelle = new (Func<KeyZuordnung> aufruf, Code code)[]
            {
                (() => z.AnlageLiegenschaftZuordnen(null, s), Code.LiegenschaftIsNull), (() => z.AnlageLiegenschaftZuordnen(s, null), Code.AnlageIsNull),
                (() => z.LageplanObjektZuordnen(s, null), Code.PersonIsNull), (() => z.LageplanObjektZuordnen(null, s), Code.LageplanIsNull),
                (() => z.ObjektAnlageZuordnen(null, s), Code.PersonIsNull), (() => z.ObjektAnlageZuordnen(s, null), Code.AnlageIsNull),
                (() => z.PersonObjektZuordnen(null, s), Code.PersonIsNull), (() => z.PersonObjektZuordnen(s, null), Code.ObjektIsNull),
                (() => z.SchliessanlageObjektZuordnen(null, s), Code.PersonIsNull), (() => z.SchliessanlageObjektZuordnen(s, null), Code.SchliessanlageIsNull),
                (() => z.SchluesselkastenObjektZuordnen(null, s), Code.PersonIsNull), (() => z.SchluesselkastenObjektZuordnen(s, null), Code.SchluesselkastenIsNull),
                (() => z.SchluesselSchliessanlageZuordnen(null, s), Code.KeyIsNull), (() => z.SchluesselSchliessanlageZuordnen(s, null), Code.SchliessanlageIsNull),
                (() => z.SchluesselSchluesselkastenZuordnen(null, s), Code.KeyIsNull), (() => z.SchluesselSchluesselkastenZuordnen(s, null), Code.SchluesselkastenIsNull),
                (() => z.SchluesselZylinderZuordnen(null, s), Code.KeyIsNull), (() => z.SchluesselZylinderZuordnen(s, null), Code.CylinderIsNull),
                (() => z.TuerObjektZuordnen(s, null), Code.PersonIsNull), (() => z.TuerObjektZuordnen(null, s), Code.TuerIsNull),
                (() => z.ZylinderSchliessanlageZuordnen(null, s), Code.CylinderIsNull), (() => z.ZylinderSchliessanlageZuordnen(s, null), Code.SchliessanlageIsNull),
                (() => z.ZylinderTuerZuordnen(s, null), Code.TuerIsNull), (() => z.ZylinderTuerZuordnen(null, s), Code.CylinderIsNull),
            };
            foreach (var (aufruf, code) in faelle)
            {
                // A failing builder returns null instead of a pair or an exception.
                Assert.Null(aufruf());
                Assert.Equal(code, z.Fehlercode);
                // A valid call after each failure must return a pair and reset the code to None,
                // so the next case's code cannot be left over from the last one.
                Assert.NotNull(z.ZylinderTuerZuordnen(s, s));
                Assert.Equal(Code.None, z.Fehlercode);
            }

            // A null list or a null parent makes the list assignment return null instead of a
            // task, so callers must check before awaiting.
            Assert.Null(standIn.Funktionen.ListeZylinderEinerTuerZuordnen(null, new KeyTuer()));
            Assert.Null(standIn.Funktionen.ListeZylinderEinerTuerZuordnen(new KeyZylinderChecked[0], null));
            // The static single assignments report a missing record as false, without a code.
            Assert.False(BusinessZylinder.EinerTuerZuordnen(new KeyZylinder(), null));
            Assert.False(BusinessTuer.EinemSchliessanlageZuordnen(null, new KeySchliessanlage()));
        }
    }
}
