using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Tuer ist hierbei Teil von allen Zuordnungen.
    /// Als rechtes Element (Wurzel) bei Tuerzuordnungen gilt 
    /// immer die Tuer.
    /// </summary>
    public class BusinessZuordnungenTuer
    {
        /// <summary>
        /// Replaced on each call.
        /// </summary>
        private BusinessZuordnungen zuordnungen;

        /// <summary>
        /// Ordnet die angegebene Tuer durch Erstellen einer Zuordnung
        /// dem angegebenen Objekt zu.
        /// </summary>
        /// <param name="tuer">Die zu zuordnende Tuer</param>
        /// <param name="objekt">Das Objekt, dem die Tuer zugeordnet wird</param>
        /// <returns></returns>
        public bool TuerZuObjektZuordnen(KeyTuer tuer, KeyObjekt objekt)
        {
            zuordnungen = new BusinessZuordnungen();
            // The builder puts the Objekt on the left and the Tuer on the right.
            KeyZuordnung z = zuordnungen.TuerObjektZuordnen(tuer, objekt);
            // Null means a missing argument, already logged.
            if (z == null) { return false; }

            // prüfen, ob Objekt schon vorhanden ist
            if (BusinessZuordnungen.AddZuordnungToDatabase(z, false) == false) { return false; }

            // True also when the assignment already existed.
            return true;
        }

        /// <summary>
        /// Ordnet die Tuer der Schliessanlage zu; die Schliessanlage steht links, die Tuer rechts.
        /// </summary>
        public bool TuerZuSchliessanlageZuordnen(KeyTuer tuer, KeySchliessanlage schliessanlage)
        {
            return TuerZuordnen(tuer, schliessanlage, KeyMatrix.TuerSchliessanlage);
        }

        /// <summary>
        /// Ordnet die Tuer dem Schluesselkasten zu; der Schluesselkasten steht links, die Tuer rechts.
        /// </summary>
        public bool TuerZuSchluesselkastenZuordnen(KeyTuer tuer, KeySchluesselkasten kasten)
        {
            return TuerZuordnen(tuer, kasten, KeyMatrix.TuerSchluesselkasten);
        }

        private static bool TuerZuordnen(KeyTuer tuer, KeyCompound wurzel, KeyMatrix typ)
        {
            var z = new KeyZuordnung(typ) { LinkerWert = wurzel.Id, RechterWert = tuer.Id };
            return BusinessZuordnungen.AddZuordnungToDatabase(z, false);
        }
    }
}
