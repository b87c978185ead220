using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Zylinder ist hierbei immer an erster Stelle.
    /// </summary>
    public class BusinessZuordnungenZylinder
    {
        /// <summary>
        /// A new instance is created in each method.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet den angegebenen Zylinder durch Erstellen einer Zuordnung
        /// der angegebenen Tuer zu.
        /// </summary>
        /// <param name="zylinder">Der zu zuordnende Zylinder</param>
        /// <param name="tuer">Die Tuer, der der Zylinder zugeordnet wird</param>
        /// <returns></returns>
        public bool ZylinderZuTuerZuordnen(KeyZylinder zylinder, KeyTuer tuer)
        {
            zuordnungen = new BusinessZuordnungen();
            // The Tuer is stored on the left, so the Zylinder is not in first position.
            KeyZuordnung z = zuordnungen.ZylinderTuerZuordnen(zylinder, tuer);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when the assignment already existed.
            return true;
        }

        /// <summary>
        /// Ordnet den angegebenen Zylinder durch Erstellen einer Zuordnung
        /// der angegebenen Schliessanlage zu.
        /// </summary>
        /// <param name="zylinder">Der zu zuordnende Zylinder</param>
        /// <param name="schliessanlage">Das Objekt, dem der Zylinder zugeordnet wird</param>
        /// <returns>true wenn erfolreich, ansonsten false</returns>
        public bool ZylinderZuSchliessanlageZuordnen(KeyZylinder zylinder, KeySchliessanlage schliessanlage)
        {
            zuordnungen = new BusinessZuordnungen();
            // The Schliessanlage is stored on the left and the Zylinder on the right.
            KeyZuordnung z = zuordnungen.ZylinderSchliessanlageZuordnen(zylinder, schliessanlage);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when nothing was written because the assignment already existed.
            return true;
        }
    }
}
