using System.Reflection;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Liefert KeyZuordnungen mit der Matrix, die 
    /// der Tuer alleine sind.
    /// </summary>
    public static class DatenbankKeyMigrationTuer
    {
        /// <summary>
        /// Holds the last error reported by MongoKeyZuordnung during a call; it is cleared at the
        /// start of each call.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0,string.Empty);

        /// <summary>
        /// Ereignisbehandlung für Datenbankfehler.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Resets the current error object in place. If it is the same instance an event handed
        /// over, that event argument is changed too.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Die Liste der bekannten Zuordnungen anhand der relevanten Daten.
        /// </summary>
        /// <returns>Liste der Zuordnungen</returns>
        public static KeyZuordnungCollection TuerenAllerAnlagen()
        {
            // The error is cleared before the Mongo access, so after this call LastError only
            // shows errors from this call.
            RemoveLastError();
            MongoKeyZuordnung mongo = new MongoKeyZuordnung();
            mongo.ErrorFired += Daten_ErrorFired;

            // Assignments of type TuerObjekt are loaded first and then those of type ObjektAnlage. If
            // either one is null, the method logs it and returns null before anything is merged.
            KeyZuordnungCollection zuordnungenTuer = mongo.AlleZuordnungenEinesTyps(KeyMatrix.TuerObjekt);
            if (zuordnungenTuer == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            KeyZuordnungCollection zuordnungenEtage = mongo.AlleZuordnungenEinesTyps(KeyMatrix.ObjektAnlage);
            if (zuordnungenEtage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Both lists are merged into assignments of type TuerenAnlage.
            return DatenbankHelper.MigriereZuordnungen(zuordnungenTuer, zuordnungenEtage, KeyMatrix.TuerenAnlage);
        }
    }
}
