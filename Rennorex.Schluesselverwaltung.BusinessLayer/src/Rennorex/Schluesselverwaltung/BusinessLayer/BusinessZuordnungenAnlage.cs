using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Anlage ist hierbei Teil von allen Zuordnungen.
    /// Als linkes Element (Wurzel) bei Anlagezuordnungen gilt üblicherweise
    /// die Anlage mit der niedrigeren Hierarchie
    /// </summary>
    public class BusinessZuordnungenAnlage
    {
        /// <summary>
        /// A new instance is created on each call, so Fehlercode only reflects the latest call made
        /// through this class.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet die angegebene Anlage durch Erstellen einer Zuordnung
        /// zu der angegebenen Liegenschaft zu.
        /// </summary>
        /// <param name="anlage">Die zu zuordnende Anlage</param>
        /// <param name="liegenschaft">Die höhere Einheit der Zuordnung</param>
        /// <returns></returns>
        public bool AnlageZuLiegenschaftZuordnen(KeyAnlage anlage, KeyLiegenschaft liegenschaft)
        {
            // A fresh instance is used so that no error code from an earlier call remains.
            zuordnungen = new BusinessZuordnungen();
            KeyZuordnung z = zuordnungen.AnlageLiegenschaftZuordnen(liegenschaft, anlage);
            // Null means an argument was null; the error has already been logged.
            if (z == null) {return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false ) { return false; }

            // Also true when the assignment already existed and nothing was written.
            return true;
        }
    }
}
