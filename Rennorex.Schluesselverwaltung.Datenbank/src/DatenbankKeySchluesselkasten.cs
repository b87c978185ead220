/*
 * Reads, searches, writes, counts and deletes key cabinets. It finds the cabinets tied to a plant,
 * an object or a key by first reading assignment records and then loading the cabinets those
 * records name. Each call creates its own store objects and subscribes them to Daten_ErrorFired,
 * so errors from the cabinet, assignment and hook stores all end up in the shared LastError field,
 * cleared by each call after its argument checks. Reads signal failure with null and a log entry,
 * while writes and deletes return a bool derived from LastError. Deleting a cabinet removes, in
 * order, the cabinet, its assignments and its hooks.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeySchluesselkasten
    {
        /// <summary>
        /// Objekt of KeyErrorEventArg
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Event when i get an error from daten access
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // This replaces the reference rather than copying fields, so LastError becomes the
            // very object the store raised.
            LastError = e;
        }

        /// <summary>
        /// Method remove the last error
        /// </summary>
        private static void RemoveLastError()
        {
            // Resets whatever object LastError currently refers to, which after an error is the
            // store's own event object.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Method to count all Schluesselkasten
        /// </summary>
        public static long CountAllSchluesselkasten()
        {
            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zu = new MongoKeyZuordnung();
            zu.ErrorFired += Daten_ErrorFired;

            // The store's count is returned directly, and a failed count can be detected only
            // through LastError.
            return daten.CountAllKeySchluesselkasten();
        }

        /// <summary>
        /// Method to remove all entryies
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            // Nothing is returned, so check LastError to learn whether the removal failed.
            daten.RemoveAll();
        }

        /// <summary>
        /// Method to get all Schluesselkastens of a Anlage
        /// </summary>
        /// <param name="anlage">Anlage</param>
        public static KeySchluesselkastenCollection AlleSchluesselkastenEinerAnlage(KeyAnlage anlage)
        {
            if (anlage is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten schlk = new MongoKeySchluesselkasten();
            schlk.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zu = new MongoKeyZuordnung();
            zu.ErrorFired += Daten_ErrorFired;

            // Step one reads the assignments that link to this plant. A null result is the store's
            // failure signal and ends the method before any cabinet is read.
            KeyZuordnungCollection zuall = zu.ObjekteEinerAnlage(anlage);
            if (zuall is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Step two collects all cabinet assignments. The helper then links them to the plant
            // assignments through the object before the cabinets are read.
            KeyZuordnungCollection type = zu.AlleZuordnungenEinesTyps(KeyMatrix.SchluesselkastenObjekt);
            if (type is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            KeyZuordnungCollection newzu = DatenbankHelper.MigriereZuordnungen(type, zuall, KeyMatrix.SchluesselkastenAnlage);
            return schlk.LeseSchluesselkastenAusZuordnungen(newzu);
        }

        /// <summary>
        /// Method get a List of all KeySchluesselkasten by Syncid
        /// </summary>
        public static KeySchluesselkastenCollection SchluesselkastenMitSyncid(string suche)
        {
            // Only null is rejected, so an empty Syncid value is forwarded to the store and its
            // result is returned unchecked.
            if (suche is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.SchluesselkastenMitSyncid(suche);
        }

        /// <summary>
        /// Method to get all Schluesselkastens of a Objekt
        /// </summary>
        /// <param name="objekt">Objekt</param>
        public static KeySchluesselkastenCollection AlleSchluesselkastenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten schlk = new MongoKeySchluesselkasten();
            schlk.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zu = new MongoKeyZuordnung();
            zu.ErrorFired += Daten_ErrorFired;

            // Here the assignment store returns the object's cabinet assignments in a single
            // query, so unlike the plant lookup no merging step is needed.
            KeyZuordnungCollection zuall = zu.SchluesselkastenEinesObjekts(objekt);
            if (zuall is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            return schlk.LeseSchluesselkastenAusZuordnungen(zuall);
        }

        /// <summary>
        /// Method to get all Schluesselkastens of a Schluessel
        /// </summary>
        /// <param name="schluessel">Schluessel</param>
        public static KeySchluesselkastenCollection AlleSchluesselkastenEinesSchluessel(KeySchluessel schluessel)
        {
            if (schluessel is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten schlk = new MongoKeySchluesselkasten();
            schlk.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zu = new MongoKeyZuordnung();
            zu.ErrorFired += Daten_ErrorFired;

            // One assignment query for the key is followed by the same cabinet read used for
            // objects. A null from the query is logged and returned as null.
            KeyZuordnungCollection zuall = zu.SchluesselkastenEinesSchluessels(schluessel);
            if (zuall is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            return schlk.LeseSchluesselkastenAusZuordnungen(zuall);
        }

        /// <summary>
        /// Method to Get a List of all KeySchluesselkasten by Searchstring
        /// </summary>
        public static KeySchluesselkastenCollection AlleSchluesselkastenMit(string suche)
        {
            // Only null is rejected; an empty search text is forwarded, and the store's result
            // comes back unchecked.
            if (suche is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleSchluesselkastenMit(suche);
        }

        /// <summary>
        /// Methode zum lesen eines einzelnen Schluesselkastens
        /// </summary>
        public static KeySchluesselkasten LeseSchluesselkasten(string schluesselkasten)
        {
            // This method rejects empty names as well as null, whereas the delete, search and
            // Syncid methods check only for null.
            if (string.IsNullOrEmpty(schluesselkasten))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            KeySchluesselkasten schlk = daten.LeseKeySchluesselkasten(schluesselkasten);
            if (schlk is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Schlüsselkasten konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), schluesselkasten);
                return null;
            }

            // A cabinet that is found but fails its own validation is logged and returned as null,
            // just like a missing one.
            if (!schlk.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist ungültig.");
                return null;
            }

            return schlk;
        }

        /// <summary>
        /// Method to Get a List of Schluesselkasten
        /// </summary>
        public static KeySchluesselkastenCollection ListeAllerSchluesselkasten()
        {
            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleKeySchluesselkasten();
        }

        /// <summary>
        /// Methode zum löschen eines einzelnen Schluesselkastens
        /// </summary>
        public static bool LoescheSchluesselkasten(string schluesselkasten)
        {
            if (schluesselkasten is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist null.");
                return false;
            }

            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            // Step one deletes the cabinet itself. Any error the store raises stops the method
            // before assignments or hooks are touched.
            daten.LoescheKeySchluesselkasten(schluesselkasten);
            if (LastError.FehlerCode != 0)
            { return false; }
            // Step two removes the cabinet's assignments through DatenbankKeyZuordnung. If it
            // fails, the cabinet is already gone and its hooks remain.
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(schluesselkasten))
            { return false; }

            MongoKeyKastenHaken haken = new MongoKeyKastenHaken();
            haken.ErrorFired += Daten_ErrorFired;

            // Step three deletes the cabinet's hooks. This call returns nothing, so success is
            // judged by LastError, which is only set here if the hook store raises an error.
            haken.LoescheKeyKastenHakenEinesSchluesselkastens(schluesselkasten);

            return LastError.FehlerCode == 0;
        }

        /// <summary>
        /// Methode zum schreiben eines einzelnen Schluesselkastens
        /// </summary>
        public static bool SchreibeSchluesselkasten(KeySchluesselkasten schluesselkasten, bool create)
        {
            if (schluesselkasten is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist null.");
                return false;
            }

            // Validation runs before LastError is cleared, so an invalid cabinet returns false
            // without any store call and without resetting LastError.
            if (!schluesselkasten.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist ungültig.");
                return false;
            }

            RemoveLastError();

            MongoKeySchluesselkasten daten = new MongoKeySchluesselkasten();
            daten.ErrorFired += Daten_ErrorFired;

            // The create flag is passed through unchanged, and the write outcome is taken from
            // LastError.
            daten.SchreibeKeySchluesselkasten(schluesselkasten, create);

            return LastError.FehlerCode == 0;
        }

        /// <summary>
        /// Method to Get a List of Zuordnungen
        /// </summary>
        public static KeySchluesselkastenCheckedCollection ZuordnungenSchluesselkastenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselkasten schlk = new MongoKeySchluesselkasten();
            schlk.ErrorFired += Daten_ErrorFired;

            // The store's checked collection is returned directly, with no null check or logging
            // at this level.
            return schlk.ZuordnungenSchluesselkastenEinesObjekts(objekt);
        }
    }
}
