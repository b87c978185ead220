using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Objekt ist hierbei Teil von allen Zuordnungen.
    /// Als linkes Element (Wurzel) bei Objektzuordnungen gilt üblicherweise
    /// das Objekt mit der niedrigeren Hierarchie.
    /// </summary>
    public class BusinessZuordnungenObjekt
    {
        /// <summary>
        /// Replaced on each call, so it keeps no state between calls.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet das angegebene Objekt durch Erstellen einer Zuordnung
        /// der angegebenen Anlage zu.
        /// </summary>
        /// <param name="objekt">Das zu zuordnende Objekt</param>
        /// <param name="anlage">Die höhere Einheit der Zuordnung</param>
        /// <returns></returns>
        public bool ObjektZuAnlageZuordnen(KeyObjekt objekt, KeyAnlage anlage)
        {
            zuordnungen = new BusinessZuordnungen();
            // The builder places the Anlage on the left, so the stored order differs from the
            // parameter order here.
            KeyZuordnung z = zuordnungen.ObjektAnlageZuordnen(objekt, anlage);
            // Null means an argument was missing; the error was logged by the builder.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when the assignment already existed.
            return true;
        }
    }
}
