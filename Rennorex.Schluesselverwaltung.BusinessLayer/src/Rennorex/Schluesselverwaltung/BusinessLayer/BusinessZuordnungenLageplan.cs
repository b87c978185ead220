using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Lageplan ist hierbei Teil von allen Zuordnungen.
    /// Als linkes Element (Wurzel) bei Lageplanzuordnungen gilt üblicherweise
    /// das Element mit der niedrigeren Hierarchie.
    /// </summary>
    public class BusinessZuordnungenLageplan
    {
        /// <summary>
        /// Replaced on each call; it keeps only the result of the latest build.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet den angegebenen Lageplan durch Erstellen einer Zuordnung
        /// zu dem angegebenen Objekt zu.
        /// </summary>
        /// <param name="lageplan">Der zu zuordnende Lageplan</param>
        /// <param name="objekt">Das Objekt hierarchisch niedrigere Einheit</param>
        /// <returns></returns>
        public bool LageplanZuObjektZuordnen(KeyLageplan lageplan, KeyObjekt objekt)
        {
            // Arguments are passed in order, and the builder places the Objekt on the left.
            zuordnungen = new BusinessZuordnungen();
            KeyZuordnung z = zuordnungen.LageplanObjektZuordnen(lageplan, objekt);
            // Null means a missing Lageplan or Objekt, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when an identical assignment already existed.
            return true;
        }
    }
}
