using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Datenbankklasse für die Zusammenführung von Zuordnungen zu Schlüsseln
    /// </summary>
    public static class DatenbankKeyMigrationSchluessel
    {
        /// <summary>
        /// Fehlerobjekt
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Übernimmt den gemeldeten Fehler als LastError
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Setzt den LastError auf 0
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Gibt alle Zuordnungen(Nutzer Tür) als Schlüssel zurück
        /// </summary>
        /// <returns>KeyZuordnungCollection, null wenn Fehler</returns>
        public static KeyZuordnungCollection SchluesselAllerTueren()
        {
            RemoveLastError();
            MongoKeyZuordnung myZuordnung = new MongoKeyZuordnung();
            myZuordnung.ErrorFired += Daten_ErrorFired;

            // Person-to-cylinder assignments form the base set; if they cannot be read, nothing is
            // merged and null is returned.
            var resultPerson = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.Schliessplan);
            if (resultPerson == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Both reads share one Mongo object, so an error from either one ends up in LastError.
            var resultSchluessel = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.ZylinderTuer);

            if (resultSchluessel == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Zuordnung ist null.");
                return null;
            }
            // The merged assignments are tagged as SchluesselTuer, which makes door keys
            // the first level of the chain.
            var result = DatenbankHelper.MigriereZuordnungen(resultPerson, resultSchluessel,
                KeyMatrix.SchluesselTuer);

            return result;
        }

        /// <summary>
        /// Gibt alle Zuordnungen(Nutzer Objekt) als Schlüssel zurück
        /// </summary>
        /// <returns>KeyZuordnungCollection, null wenn Fehler</returns>
        public static KeyZuordnungCollection SchluesselAllerObjekte()
        {
            // Object keys build on the door keys, so any failure there propagates as null before
            // this method touches LastError.
            var alleTueren = SchluesselAllerTueren();
            if (alleTueren == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Zuordnung ist null.");
                return null;
            }

            // LastError is reset only after the nested call, which clears an error reported by
            // SchluesselAllerTueren even though its null was already handled.
            RemoveLastError();
            MongoKeyZuordnung myZuordnung = new MongoKeyZuordnung();
            myZuordnung.ErrorFired += Daten_ErrorFired;

            var resultKasten = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.TuerObjekt);
            if (resultKasten == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Cabinet assignments are merged onto the door keys and tagged
            // SchluesselObjekt.
            var result = DatenbankHelper.MigriereZuordnungen(alleTueren, resultKasten,
                KeyMatrix.SchluesselObjekt);
            return result;
        }

        /// <summary>
        /// Gibt alle Zuordnungen(Nutzer Anlage) als Schlüssel zurück
        /// </summary>
        /// <returns>KeyZuordnungCollection, null wenn Fehler</returns>
        public static KeyZuordnungCollection SchluesselAllerAnlagen()
        {
            // Site keys build on object keys, which build on door keys, so one call reads four
            // assignment types in sequence.
            var alleObjekte = SchluesselAllerObjekte();
            if (alleObjekte == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Zuordnung ist null.");
                return null;
            }

            RemoveLastError();
            MongoKeyZuordnung myZuordnung = new MongoKeyZuordnung();
            myZuordnung.ErrorFired += Daten_ErrorFired;

            var resultAnlage = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.ObjektAnlage);
            if (resultAnlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Site assignments are merged last and tagged SchluesselAnlage.
            var result = DatenbankHelper.MigriereZuordnungen(alleObjekte, resultAnlage,
                KeyMatrix.SchluesselAnlage);
            return result;
        }
    }
}
