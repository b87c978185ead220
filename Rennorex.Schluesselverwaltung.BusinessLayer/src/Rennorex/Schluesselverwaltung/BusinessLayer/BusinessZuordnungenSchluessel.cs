using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Schluessel ist hierbei immer an erster Stelle.
    /// </summary>
    public class BusinessZuordnungenSchluessel
    {
        /// <summary>
        /// A new instance is created in every method, so it keeps no state between calls.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet den angegebenen Schluessel durch Erstellen einer Zuordnung
        /// der angegebenen Schliessanlage zu.
        /// </summary>
        /// <param name="schluessel">Der zu zuordnende Schluessel</param>
        /// <param name="schliessanlage">Das Objekt, dem der Schluessel zugeordnet wird</param>
        /// <returns></returns>
        public bool SchluesselZuSchliessanlageZuordnen(KeySchluessel schluessel, KeySchliessanlage schliessanlage)
        {
            // A fresh builder is used so that no error state remains from an earlier call.
            zuordnungen = new BusinessZuordnungen();
            // The Schliessanlage ends up on the left and the Schluessel on the right.
            KeyZuordnung z = zuordnungen.SchluesselSchliessanlageZuordnen(schluessel, schliessanlage);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when the assignment already existed.
            return true;
        }

        /// <summary>
        /// Ordnet den angegebenen Schluessel durch Erstellen einer Zuordnung
        /// zu dem angegebenen Schluesselkasten zu. Hierbei gilt der Schluesselkasten
        /// als die höhere Einheit.
        /// </summary>
        /// <param name="schluessel">Der zu zuordnende Schluessel</param>
        /// <param name="schluesselkasten"></param>
        /// <returns></returns>
        public bool SchluesselZuSchluesselkastenZuordnen(KeySchluessel schluessel, KeySchluesselkasten schluesselkasten)
        {
            zuordnungen = new BusinessZuordnungen();
            // The Schluesselkasten is stored on the left, the Schluessel on the right.
            KeyZuordnung z = zuordnungen.SchluesselSchluesselkastenZuordnen(schluessel, schluesselkasten);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also for a duplicate that was not written again.
            return true;
        }

        /// <summary>
        /// Ordnet den angegebenen Schluessel durch Erstellen einer Zuordnung
        /// dem angegebenen Zylinder zu. Hierbei gilt der Zylinder
        /// als die höhere Einheit.
        /// </summary>
        /// <param name="schluessel">Der zu zuordnende Schluessel</param>
        /// <param name="zylinder">der Zylinder, dem der Schluessel zugeordnet wird</param>
        /// <returns></returns>
        public bool SchluesselZuZylinderZuordnen(KeySchluessel schluessel, KeyZylinder zylinder)
        {
            zuordnungen = new BusinessZuordnungen();
            // The Zylinder is stored on the left, the Schluessel on the right.
            KeyZuordnung z = zuordnungen.SchluesselZylinderZuordnen(schluessel, zylinder);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when nothing was written because the assignment existed.
            return true;
        }
    }
}
