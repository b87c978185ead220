using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung. 
    /// Person steht hierbei immer an zweiter Stelle
    /// </summary>
    public class BusinessZuordnungenPerson
    {
        /// <summary>
        /// Replaced on each call.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet die angegebene Person durch Erstellen einer Zuordnung
        /// dem angegebenen Objekt zu.
        /// </summary>
        /// <param name="person">Die zu zuordnende Person</param>
        /// <param name="objekt">Das höhere Element der Zuordnung</param>
        /// <returns></returns>
        public bool PersonZuObjektZuordnen(KeyPerson person, KeyObjekt objekt)
        {
            zuordnungen = new BusinessZuordnungen();
            // The arguments are swapped on purpose: the builder takes the Objekt first and puts it
            // on the left, so the Person ends up on the right.
            KeyZuordnung z = zuordnungen.PersonObjektZuordnen(objekt, person);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when the assignment existed already.
            return true;
        }
    }
}
