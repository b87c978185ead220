using System.Threading.Tasks;
using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;




namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Stateless static facade. Each method checks its arguments for null and then passes the work
    /// to the database or assignment layer, reporting the outcome as a bool or a null result.
    /// </summary>
    public static class BusinessSchluessel
    {
        #region OEFFENTLICH

        /// <summary>
        /// Gibt eine Liste von Schlüsseln frei.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Die Schlüssel.</param>
        /// <returns>Die gestartete Aufgabe oder null.</returns>
        public static Task<bool> CollectionFreigeben(IEnumerable<KeySchluessel> schluessel)
        {
            // A null list yields a null task rather than a faulted or completed one, so callers
            // must null-check before awaiting. The list is enumerated later on a thread-pool
            // thread, so it must not be changed while that task runs.
            return schluessel == null ? null : Task<bool>.Factory.StartNew(() => LongCollectionFreigeben(schluessel));
        }

        /// <summary>
        /// Sperrt eine Liste von Schlüsseln.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Die Schlüssel.</param>
        /// <returns>Die gestartete Aufgabe oder null.</returns>
        public static Task<bool> CollectionSperren(IEnumerable<KeySchluessel> schluessel)
        {
            // Same contract as CollectionFreigeben. A null list returns null, and the list is
            // enumerated on the background thread.
            return schluessel == null ? null : Task<bool>.Factory.StartNew(() => LongCollectionSperren(schluessel));
        }
        /// <summary>
        /// Lädt einen Schlüssel aus der Datenbank.
        /// -----------------------------------------
        /// </summary>
        /// <param name="id">Die ID des Schlüsselsatzes.</param>
        /// <returns>Gibt einen Schlüssel wieder.</returns>
        public static KeySchluessel LadeDatensatz(string id)
        {
            // A null id returns null without a database read. The result can also be null if the
            // database call finds nothing.
            return id == null ? null : DatenbankKeySchluessel.LeseSchluessel(id);
        }
        
        /// <summary>
        /// Erstellt einen Schlüsselhistorieneintrag.
        /// -----------------------------------------
        /// </summary>
        /// <param name="alt">Eine geladene Version des Schlüssels.</param>
        /// <param name="neu">Ein bearbeiteter Schlüssel.</param>
        /// <param name="mode">Der Initialisierungsgrund.</param>
        /// <returns>Den Status des Eintrags als Bool.</returns>
        public static bool ErstelleDatensatzHistorie(KeySchluessel alt, KeySchluessel neu, KeyEintragstyp mode)
        {
            // No null checks are done here. alt and neu are passed on as given.
            return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
        }

        /// <summary>
        /// Erstellt eine Zuordnung zwischen Schlüssel und Schlüsselkasten.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Schlüssel.</param>
        /// <param name="schluesselkasten">Der Schlüsselkasten.</param>
        /// <returns>bool der Ausführung.</returns>
        public static bool EinemSchluesselkastenZuordnen(KeySchluessel schluessel, KeySchluesselkasten schluesselkasten)
        {
            // Both arguments must be non-null, otherwise the method returns false before any
            // assignment is attempted.
            if (schluessel == null) return false;
            if (schluesselkasten == null) return false;
            // A new assignment business object is created on every call, so no state carries over
            // between calls.
            var bl = new BusinessZuordnungenSchluessel();
            return bl.SchluesselZuSchluesselkastenZuordnen(schluessel, schluesselkasten);
        }

        /// <summary>
        /// Erstellt eine Zuordnung zwischen Schlüssel und Zylinder.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Schlüssel.</param>
        /// <param name="zylinder">Der Zylinder.</param>
        /// <returns>bool der Ausführung.</returns>
        public static bool EinemZylinderZuordnen(KeySchluessel schluessel, KeyZylinder zylinder)
        {
            // Both arguments must be non-null, otherwise the method returns false.
            if (schluessel == null) return false;
            if (zylinder == null) return false;
            var bl = new BusinessZuordnungenSchluessel();
            return bl.SchluesselZuZylinderZuordnen(schluessel, zylinder);
        }

        /// <summary>
        /// Erstellt eine Zuordnung zwischen Schlüssel undSchliessanlage.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Schlüssel.</param>
        /// <param name="schliessanlage">Die Schliessanlage.</param>
        /// <returns>bool der Ausführung.</returns>
        public static bool EinerSchliessanlageZuordnen(KeySchluessel schluessel, KeySchliessanlage schliessanlage)
        {
            // Both arguments must be non-null, otherwise the method returns false.
            if (schluessel == null) return false;
            if (schliessanlage == null) return false;
            var bl = new BusinessZuordnungenSchluessel();
            return bl.SchluesselZuSchliessanlageZuordnen(schluessel, schliessanlage);
        }

        /// <summary>
        /// Löscht einen Schlüsseldatensatz.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Schlüssel.</param>
        /// <returns>Gibt den Zustand zurück.</returns>
        public static bool LoescheDatensatz(KeyCompound schluessel)
        {
            if (schluessel == null) return false;
            // Only the Id of the compound is used for the delete.
            return DatenbankKeySchluessel.LoescheSchluessel(schluessel.Id);
        }

        /// <summary>
        /// Legt eine leere Schlüsselinstanz an.
        /// -----------------------------------------
        /// </summary>
        /// <returns>Eine KeySchlüsselinstanz.</returns>
        public static KeySchluessel NeueSchluessel()
        {
            return new KeySchluessel();
        }

        /// <summary>
        /// Schreibt einen Schlüssel in die Datenbank.
        /// -----------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Schlüssel.</param>
        /// <param name="create">Neuanlage.</param>
        /// <returns>Gibt den Zustand zurück.</returns>
        public static bool SchreibeDatensatz(KeySchluessel schluessel, bool create)
        {
            // A null key returns false. The create flag is passed through unchanged to select a
            // new insert versus an update.
            if (schluessel == null) return false;
            return DatenbankKeySchluessel.SchreibeSchluessel(schluessel, create);
        }

        /// <summary>
        /// Konvertiert Schlüssel für die Zuordnungsinstanz.
        /// -----------------------------------------
        /// </summary>
        /// <param name="daten">Auswahl der Schlüssel aus dem Dialog.</param>
        /// <param name="assignTo">Der Masterschlüssel.</param>
        /// <param name="typ">Der Zuordnungstyp.</param>
        /// <returns>Die Instanz für die Zuordnungen</returns>
        public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeySchluesselChecked> daten, string assignTo, KeyMatrix typ)
        {
            // The collection is created before the null check, but a null selection still returns
            // null, not an empty collection.
            var collection = new KeyZuordnungCollection();
            if (daten == null) return null;
            foreach (var key in daten)
            {
                // Only checked entries become assignments. If nothing is checked, an empty
                // collection is returned, not null. A null entry in the selection would throw
                // here.
                if (key.IsChecked == false) continue;
                // Every assignment has assignTo on the left and the key id on the right. For
                // example, assignTo "A" with checked keys "K1" and "K3" gives two entries, (A, K1)
                // and (A, K3), all of type typ.
                var item = new KeyZuordnung(typ)
                               {
                                   LinkerWert = assignTo,
                                   RechterWert = key.Id
                               };
                collection.Add(item);
            }
            return collection;
        }



        #endregion

        #region PRIVAT

        /// <summary>
        /// Gibt einen Schlüsseldatensatz "frei".
        /// -----------------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Datensatz.</param>
        /// <returns>bool der Ausführung.</returns>
        private static bool Freigeben(KeySchluessel schluessel)
        {
            if (schluessel == null) return false;
            // The flag selects the direction of the shared database call: true releases, false
            // locks (see Sperren).
            return DatenbankKeySchluessel.SchluesselSperrenFreigeben(schluessel, true);
        }
        /// <summary>
        /// Gibt einen Datensatzsatz Schlüssel "frei".
        /// -------------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Datensatz.</param>
        /// <returns>bool der Ausführung.</returns>
        private static bool LongCollectionFreigeben(IEnumerable<KeySchluessel> schluessel)
        {
            // Stops at the first key that fails or is null and returns false. Keys released before
            // that point stay released, because nothing is rolled back. An empty list returns
            // true.
            foreach (var key in schluessel)
            {
                if (Freigeben(key) == false) return false;
            }
            return true;
        }

        /// <summary>
        /// Sperrt einen Datensatzsatz Schlüssel.
        /// -------------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Datensatz.</param>
        /// <returns>bool der Ausführung.</returns>
        private static bool LongCollectionSperren(IEnumerable<KeySchluessel> schluessel)
        {
            // Stops at the first key that fails or is null and returns false. Keys locked before
            // that point stay locked. An empty list returns true.
            foreach (var key in schluessel)
            {
                if (Sperren(key) == false) return false;
            }
            return true;
        }

        /// <summary>
        /// Sperrt einen Schlüsseldatensatz "gesperrt".
        /// -----------------------------------------------
        /// </summary>
        /// <param name="schluessel">Der Datensatz.</param>
        /// <returns>bool der Ausführung.</returns>
        private static bool Sperren(KeySchluessel schluessel)
        {
            if (schluessel == null) return false;
            // Passing false locks the key. Freigeben passes true to the same call to release it.
            return DatenbankKeySchluessel.SchluesselSperrenFreigeben(schluessel, false);
        }
        #endregion
    }
}
