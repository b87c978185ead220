/*
 * Collects record counts from the database layer into KeyStatistik objects and returns each one to
 * callers as a StatistikTask produced on a background task. Each of the three properties starts
 * new work every time it is read: the task runs one private counting method and passes its
 * KeyStatistik to LongGetStatistik, which wraps it and marks it successful. The counting methods
 * store each count under a text key and set a title key. The feature switches in KeyMainVorgaben
 * decide which extra counts appear. No state is kept between calls.
 */
namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using System.Threading.Tasks;
    using Rennorex.Schluesselverwaltung.Datenbank;
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Businesslayer Methoden für Statistik Datenbankabruf.
    /// </summary>
    public class BusinessStatistik
    {
        #region Eigenschaften

        /// <summary>
        /// Gibt Task zurück mit Task zur Abfrage Gesamtstatistik.
        /// </summary>
        public Task<StatistikTask> GetTaskDatenCountAllDataSets
        {
            get
            {
                // Every read of this getter starts a fresh set of database queries, so callers
                // should read it once and keep or await the returned task. The counting runs
                // inside the lambda, so an exception there faults the task instead of reaching the
                // caller directly.
                return Task<StatistikTask>.Factory.StartNew(() => this.LongGetStatistik(this.CountAllDatasets()));
            }
        }

        /// <summary>
        /// Gibt Task zurück mit Task zur Abfrage Schlüsselzählung.
        /// </summary>
        public Task<StatistikTask> GetTaskDatenCountKeys
        {
            get
            {
                // Same pattern as above, but only the key stock counts are queried.
                return Task<StatistikTask>.Factory.StartNew(() => this.LongGetStatistik(this.CountKeysKeysNull()));
            }
        }

        /// <summary>
        /// Gibt Task zurück mit Task zur Abfrage Zylinderzählung.
        /// </summary>
        public Task<StatistikTask> GetTaskDatenCountCylinder
        {
            get
            {
                // Same pattern as above, but only the cylinder stock counts are queried.
                return Task<StatistikTask>.Factory.StartNew(() => this.LongGetStatistik(this.CountCylinderCylinderNull()));
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Gesamtzählung aller relvanten Datensätze für Statistikausgabe.
        /// </summary>
        /// <returns>Liste an Statistikwerten</returns>
        private KeyStatistik CountAllDatasets()
        {
            var daten = new KeyStatistik();

            // These six counts are always added, whatever features are enabled.
            daten.AddDaten("StatistikSumAllKeyZylinder", 
                            DatenbankKeyZylinder.CountAllZylinder());
            daten.AddDaten("StatistikSumAllKeySchluessel", 
                            DatenbankKeySchluessel.CountAllSchluessel());
            daten.AddDaten("StatistikSumAllKeyPersonen", 
                            DatenbankKeyPerson.CountAllPerson());
            daten.AddDaten("StatistikSumAllKeySchluesselkasten", 
                            DatenbankKeySchluesselkasten.CountAllSchluesselkasten());
            daten.AddDaten("StatistikSumAllKeySchliessanlagen", 
                            DatenbankKeySchliessanlage.CountAllSchliessanlage());
            daten.AddDaten("StatistikSumAllKeyLageplan", 
                            DatenbankKeyLageplan.CountAllLageplan());

            daten.Titel = "StatistikSumAllDatasets";

            // The number of entries depends on the switches: 6 with neither feature, 7 with group
            // features only, 10 with object features only, 11 with both.
            if (KeyMainVorgaben.HasGroupFeatures)
            {
                daten.AddDaten("StatistikSumAllKeySchluesselgruppen",
                                DatenbankKeySchluesselgruppe.CountAllSchluesselgruppe());
            }

            if (KeyMainVorgaben.HasObjektFeatures)
            {
                daten.AddDaten("StatistikSumAllKeyObjekte",
                               DatenbankKeyObjekt.CountAllObjekt());
                daten.AddDaten("StatistikSumAllKeyTueren",
                                DatenbankKeyTuer.CountAllTueren());
                daten.AddDaten("StatistikSumAllKeyAnlagen",
                                DatenbankKeyAnlage.CountAllAnlage());
                daten.AddDaten("StatistikSumAllKeyLiegenschaften",
                                DatenbankKeyLiegenschaft.CountAllLiegenschaften());
            }

            return daten;
        }

        /// <summary>
        /// Zählung der Schluesselstatistik nach Null- und nicht Null-Bestand.
        /// </summary>
        /// <returns>Liste an Statistikwerten</returns>
        private KeyStatistik CountKeysKeysNull()
        {
            var daten = new KeyStatistik();

            // Two separate queries supply the total and the zero-stock count. The first entry is
            // derived from them rather than counted directly.
            var all = DatenbankKeySchluessel.CountAllSchluessel();
            var nullKeys = DatenbankKeySchluessel.CountAllSchluesselNullBestand();

            // Keys with stock are the total minus the zero-stock ones; for example, 120 keys with
            // 15 at zero stock give 105 and 15.
            daten.AddDaten("StatistikSumAllKeys", all - nullKeys);
            daten.AddDaten("StatistikSumAllKeyNullBestand", nullKeys);

            daten.Titel = "StatistikSumKeysKeysNull";

            return daten;
        }

        /// <summary>
        /// Zählung der Zylinderstatistik nach Null- und nicht Null-Bestand.
        /// </summary>
        /// <returns>Liste an Statistikwerten</returns>
        private KeyStatistik CountCylinderCylinderNull()
        {
            var daten = new KeyStatistik();

            var all = DatenbankKeyZylinder.CountAllZylinder();
            var nullCylinder = DatenbankKeyZylinder.CountAllZylinderNullBestand();

            // Same split as for keys: total cylinders minus those with zero stock, then the
            // zero-stock count itself.
            daten.AddDaten("StatistikSumAllCylinder", all - nullCylinder);
            daten.AddDaten("StatistikSumAllCylinderNullBestand", nullCylinder);

            daten.Titel = "StatistikSumCylinderCylinderNull";

            return daten;
        }

        /// <summary>
        /// Abfrage an Datenbank wird als Thread ausgeführt.
        /// </summary>
        /// <param name="stat">Zu verwendende Objekt.</param>
        /// <returns>Objekt.</returns>
        private StatistikTask LongGetStatistik(KeyStatistik stat)
        {
            var result = new StatistikTask();

            // Result is true for every StatistikTask built here, because a failed count throws
            // before this method is reached.
            result.Result = true;
            result.SetStatistik(stat);

            return result;
        }
        #endregion
    }
}
