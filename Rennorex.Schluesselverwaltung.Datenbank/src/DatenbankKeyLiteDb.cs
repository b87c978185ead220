/*
 * Reads and seeds a LiteDB file of key-box layout definitions stored at
 * PathAndFiles.ConfigSchluesselkastenDefFile. GetSchluesselkastenDefinitions opens the file
 * read-only and copies every document of the "kasten" collection into an ObservableCollection.
 * CreateSchluesselkastenDefinitions works only when that file does not exist yet: it creates it,
 * inserts seven generic layouts and returns them as read back. The two methods share only the file
 * path and the collection name. Once the file exists, Create returns an empty list and Get returns
 * its contents. Errors are passed on through the ErrorFired event, raised by OnEventFired or by
 * the private handler.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using global::LiteDB;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Instance class with no fields besides the event, so each instance raises errors only to its
    /// own subscribers.
    /// </summary>
    public class DatenbankKeyLiteDb
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Subscribers receive this instance as sender and the KeyErrorEventArg unchanged.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // ErrorFired is invoked without a null check here, as it starts with an empty
            // handler; OnEventFired checks for subscribers first.
            ErrorFired(this, e);
        }

        public ObservableCollection<SchluesselkastenDaten> GetSchluesselkastenDefinitions()
        {
            ObservableCollection<SchluesselkastenDaten> schluesselkastenDatens = new ObservableCollection<SchluesselkastenDaten>();

            // A missing file yields an empty collection rather than null or an exception, and
            // nothing is created on disk.
            if (!File.Exists(PathAndFiles.ConfigSchluesselkastenDefFile))
            {
                return schluesselkastenDatens;
            }

            // ReadOnly means reading definitions never writes to the configuration file.
            ConnectionString conString = new ConnectionString();
            conString.Filename = PathAndFiles.ConfigSchluesselkastenDefFile;
            conString.ReadOnly = true;

            // The documents are enumerated and copied while the database is still open; the using
            // block then closes the file.
            using (LiteDatabase db = new LiteDatabase(conString))
            {
                // The collection name must match the one used when seeding, or this returns
                // nothing.
                var col = db.GetCollection<SchluesselkastenDaten>("kasten");

                var cols = col.FindAll();

                foreach (SchluesselkastenDaten values in cols)
                {
                    schluesselkastenDatens.Add(values);
                }
            }

            return schluesselkastenDatens;
        }

        public ObservableCollection<SchluesselkastenDaten> CreateSchluesselkastenDefinitions()
        {
            ObservableCollection<SchluesselkastenDaten> schluesselkastenDatens = new ObservableCollection<SchluesselkastenDaten>();

            // An existing file is never touched, so repeated calls cannot insert duplicate
            // layouts; the caller gets an empty list in that case.
            if (File.Exists(PathAndFiles.ConfigSchluesselkastenDefFile))
            {
                return schluesselkastenDatens;
            }

            // Opened by plain filename without ReadOnly, so LiteDB creates the file here.
            using (LiteDatabase db = new LiteDatabase(PathAndFiles.ConfigSchluesselkastenDefFile))
            {
                var col = db.GetCollection<SchluesselkastenDaten>("kasten");

                // All seven layouts share the same page geometry and numbering (first hook 1, step
                // 1) and differ only in AnzahlSeiten and MehrereSeiten. Here 10 hooks per row
                // times 5 rows per page times 1 page gives the 50 hooks in the name. Each Id is a
                // new Guid string, so a fresh file gets different ids every time it is seeded.
                SchluesselkastenDaten daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 50 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 1,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = false,
                    Bemerkung = " 10 Haken pro Reihe, 5 Reihen gesamt"
                };
                col.Insert(daten);

                // Same layout over 2 pages: 10 × 5 × 2 = 100 hooks, and MehrereSeiten becomes true
                // from here on.
                daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 100 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 2,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = true,
                    Bemerkung = " 10 Haken pro Reihe, 10 Reihen gesamt"
                };
                col.Insert(daten);

                // AnzahlSeiten 3 gives 10 × 5 × 3 = 150 hooks; each later entry adds one page and
                // 50 hooks, up to 7 pages and 350.
                daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 150 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 3,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = true,
                    Bemerkung = " 10 Haken pro Reihe, 15 Reihen gesamt"
                };
                col.Insert(daten);

                daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 200 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 4,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = true,
                    Bemerkung = " 10 Haken pro Reihe, 20 Reihen gesamt"
                };
                col.Insert(daten);

                daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 250 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 5,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = true,
                    Bemerkung = " 10 Haken pro Reihe, 25 Reihen gesamt"
                };
                col.Insert(daten);

                daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 300 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 6,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = true,
                    Bemerkung = " 10 Haken pro Reihe, 30 Reihen gesamt"
                };
                col.Insert(daten);

                daten = new SchluesselkastenDaten()
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = " Schlüsselkasten generisch 350 Haken",
                    HakenProReihe = 10,
                    ReihenProSeite = 5,
                    AnzahlSeiten = 7,
                    SeitenHoehe = 900,
                    SeitenBreite = 1280,
                    StartX = 100,
                    StartY = 100,
                    UnitHeight = 150,
                    UnitWidth = 100,
                    SpaceBetweenX = 20,
                    SpaceBetweenY = 20,
                    ErsteHakenNummer = 1,
                    HakenErhoehen = 1,
                    MehrereSeiten = true,
                    Bemerkung = " 10 Haken pro Reihe, 35 Reihen gesamt"
                };
                col.Insert(daten);

                // The result is read back from the collection after all inserts rather than built
                // from the objects in memory, so it reflects what LiteDB actually stored.
                var cols = col.FindAll();

                foreach (SchluesselkastenDaten values in cols)
                {
                    schluesselkastenDatens.Add(values);
                }
            }

            return schluesselkastenDatens;
        }

        /// <summary>
        /// Lets code outside this class report an error through the same event, with this instance
        /// as sender.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
