using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Schliessanlage ist hierbei Teil von allen Zuordnungen.
    /// Als rechtes Element (Wurzel) bei allen Zuordnungen gilt immer
    /// die Schliessanlage
    /// </summary>
    public class BusinessZuordnungenSchliessanlage
    {
        /// <summary>
        /// Replaced on each call.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet die angegebene Schliessanlage durch Erstellen einer Zuordnung
        /// dem angegebenen Objekt zu.
        /// </summary>
        /// <param name="schliessanlage">Die zu zuordnende Schliessanlage</param>
        /// <param name="objekt">Das Objekt, dem die Schliessanlage zugeordnet wird</param>
        /// <returns></returns>
        public bool SchliessanlageZuObjektZuordnen(KeySchliessanlage schliessanlage, KeyObjekt objekt)
        {
            zuordnungen = new BusinessZuordnungen();
            // The arguments are swapped: the builder expects the Objekt first and stores it on the
            // left with the Schliessanlage on the right.
            KeyZuordnung z = zuordnungen.SchliessanlageObjektZuordnen(objekt, schliessanlage);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when nothing new was written because the assignment already existed.
            return true;
        }
    }
}
