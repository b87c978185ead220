using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// A fresh database into which the demo data is imported once, as the program does at start
    /// when the database is empty (BusinessFunktionen.CheckForEmptyDatabase, BusinessImport.ImportDemoData).
    /// </summary>
    public sealed class DemoDatenbank : IDisposable
    {
        private readonly DatenbankStandIn standIn = new DatenbankStandIn();

        public DemoDatenbank()
        {
            Leer = DatenbankKeySchluessel.CountAllSchluessel() == 0 && DatenbankKeyPerson.CountAllPerson() == 0;
            var demo = new CreateRandomData();
            demo.GenerateDemo();
            Nachrichten = demo.Nachrichten;
        }

        public bool Leer { get; }

        public ObservableCollection<string> Nachrichten { get; }

        public void Dispose() => standIn.Dispose();
    }

    [CollectionDefinition("Demo")]
    public class DemoCollection : ICollectionFixture<DemoDatenbank>
    {
    }

    [Collection("Demo")]
    public class DatenaustauschDemoTests
    {
        private readonly DemoDatenbank demo;

        public DatenaustauschDemoTests(DemoDatenbank demo)
        {
            this.demo = demo;
        }

        /// <summary>
        /// Which record each side of an assignment names: the parent on the left, the child on the
        /// right (Schliessplan: cylinder left, key right), as 011 MongoKeyZuordnung queries them.
        /// </summary>
        private static readonly Dictionary<KeyMatrix, (Func<string, object> Links, Func<string, object> Rechts)> Seiten =
            new Dictionary<KeyMatrix, (Func<string, object>, Func<string, object>)>
            {
                [KeyMatrix.Schliessplan] = (DatenbankKeyZylinder.LeseZylinder, DatenbankKeySchluessel.LeseSchluessel),
                [KeyMatrix.ZylinderTuer] = (DatenbankKeyTuer.LeseTuer, DatenbankKeyZylinder.LeseZylinder),
                [KeyMatrix.TuerObjekt] = (DatenbankKeyObjekt.LeseObjekt, DatenbankKeyTuer.LeseTuer),
                [KeyMatrix.ObjektAnlage] = (DatenbankKeyAnlage.LeseAnlage, DatenbankKeyObjekt.LeseObjekt),
                [KeyMatrix.AnlageLiegenschaft] = (DatenbankKeyLiegenschaft.LeseLiegenschaft, DatenbankKeyAnlage.LeseAnlage),
                [KeyMatrix.SchluesselSchliessanlage] = (DatenbankKeySchliessanlage.LeseSchliessanlage, DatenbankKeySchluessel.LeseSchluessel),
                [KeyMatrix.ZylinderSchliessanlage] = (DatenbankKeySchliessanlage.LeseSchliessanlage, DatenbankKeyZylinder.LeseZylinder),
                [KeyMatrix.SchluesselSchluesselkasten] = (DatenbankKeySchluesselkasten.LeseSchluesselkasten, DatenbankKeySchluessel.LeseSchluessel),
            };

        /// <summary>
        /// The demo import fills the empty database without an error line: 20 persons, keys and
        /// cylinders, 3 locking systems and key cabinets, 10 doors and objects, 5 Anlagen, 3
        /// properties, 22 loans and 111 assignments; every assignment links existing records of the
        /// types its KeyMatrix names, every loan an existing person and key or cylinder, and the key
        /// stock list counts what is lent out.
        /// </summary>
        [Fact]
        public void Demo_FillsTheEmptyDatabaseWithLinkedRecords()
        {
            Assert.True(demo.Leer);
            Assert.DoesNotContain(demo.Nachrichten, n => n.Contains("Error") || n.Contains("Cannot"));
            Assert.Equal(new long[] { 20, 20, 20, 3, 3, 10, 10, 5, 3, 22 }, new[]
            {
                DatenbankKeyPerson.CountAllPerson(), DatenbankKeySchluessel.CountAllSchluessel(), DatenbankKeyZylinder.CountAllZylinder(),
                DatenbankKeySchliessanlage.CountAllSchliessanlage(), DatenbankKeySchluesselkasten.CountAllSchluesselkasten(),
                DatenbankKeyTuer.CountAllTueren(), DatenbankKeyObjekt.CountAllObjekt(), DatenbankKeyAnlage.CountAllAnlage(),
                DatenbankKeyLiegenschaft.CountAllLiegenschaften(), DatenbankKeyEntleihe.CountAllEntleihe(),
            });
            Assert.Contains(DatenbankKeyHistorie.AlleHistorienMit("{a44ba073-da75-4126-a9d8-7bdea0ae86c1}"), h => h.Typ == KeyEintragstyp.EintragstypNeuAnlage);

            var zuordnungen = DatenbankKeyZuordnung.ListeAllerZuordnungen();
            Assert.Equal(111, zuordnungen.Count);
            Assert.Equal(new[] { 19, 12, 5, 10, 5, 20, 20, 20 }, Seiten.Keys.Select(typ => zuordnungen.Count(z => z.Zuordnung == (int)typ)));
            // Known data slip, left alone: this one ZylinderTuer entry has the cylinder left and the door right.
            Assert.All(zuordnungen.Where(z => z.LinkerWert != "{ea69c247-b50f-437d-92cc-3053df6ef945}"), z =>
            {
                var seiten = Seiten[(KeyMatrix)z.Zuordnung];
                Assert.NotNull(seiten.Links(z.LinkerWert));
                Assert.NotNull(seiten.Rechts(z.RechterWert));
            });

            var entleihen = DatenbankKeyEntleihe.AlleEntleihen();
            Assert.Equal(19, entleihen.Count(e => e.AusleihTyp == (int)AusleihTyp.Schluessel));
            Assert.All(entleihen, e =>
            {
                Assert.NotNull(DatenbankKeyPerson.LesePerson(e.AusgeliehenAn));
                Assert.NotNull(e.AusleihTyp == (int)AusleihTyp.Schluessel
                    ? (object)DatenbankKeySchluessel.LeseSchluessel(e.AusgeliehenerArtikel) : DatenbankKeyZylinder.LeseZylinder(e.AusgeliehenerArtikel));
            });

            var datenbank = BaseSingle.GetDatabase();
            long saetze = datenbank.NumberOfDataSets;
            datenbank.NumberOfDataSets = long.MaxValue;
            try
            {
                var bestand = DatenbankKeyBestandElement.BestandslisteSchluessel();
                Assert.Equal(20, bestand.Count);
                Assert.All(bestand, b =>
                {
                    Assert.InRange(b.Bestand, 1, 32);
                    Assert.Equal(entleihen.Where(e => e.AusgeliehenerArtikel == b.Entitaet).Sum(e => e.Anzahl), b.Entliehen);
                });
                Assert.Equal(8, bestand.Single(b => b.Entitaet == "{c9dcec4b-a5e3-403b-a038-28a61829a68e}").Entliehen);
            }
            finally
            {
                datenbank.NumberOfDataSets = saetze;
            }
        }

        /// <summary>
        /// The free edition (no licence: 15 records) still stores all 20 demo persons, keys and
        /// cylinders, but lists only 15 of each; the 10 doors are below the cap.
        /// </summary>
        [Fact]
        public void Demo_TheFreeEditionListsOnly15OfTheStoredPersonsKeysAndCylinders()
        {
            Assert.Equal(15, BaseSingle.GetDatabase().NumberOfDataSets);
            Assert.Equal(new[] { 15, 15, 15, 10 }, new[]
            {
                DatenbankKeyPerson.ListeAllerPersonen().Count, DatenbankKeySchluessel.ListeAllerSchluessel().Count,
                DatenbankKeyZylinder.ListeAllerZylinder().Count, DatenbankKeyTuer.ListeAllerTueren().Count,
            });
            Assert.Equal(20, DatenbankKeySchluessel.CountAllSchluessel());
        }
    }
}
