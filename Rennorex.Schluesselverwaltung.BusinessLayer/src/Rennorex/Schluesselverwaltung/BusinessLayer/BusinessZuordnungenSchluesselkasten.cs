using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Schluesselkasten ist hierbei immer an erster Stelle.
    /// </summary>
    public class BusinessZuordnungenSchluesselkasten
    {
        /// <summary>
        /// Replaced on each call.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet den angegebenen Schluesselkasten durch Erstellen einer Zuordnung
        /// dem angegebenen Objekt zu.
        /// </summary>
        /// <param name="schluesselkasten"></param>
        /// <param name="objekt">Das Objekt, dem der Schluesselkasten zugeordnet wird</param>
        /// <returns></returns>
        public bool SchluesselkastenZuObjektZuordnen(KeySchluesselkasten schluesselkasten, KeyObjekt objekt)
        {
            zuordnungen = new BusinessZuordnungen();
            // The arguments are swapped: the builder takes the Objekt first and stores it on the
            // left.
            KeyZuordnung z = zuordnungen.SchluesselkastenObjektZuordnen(objekt, schluesselkasten);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when the assignment already existed.
            return true;
        }
    }
}
