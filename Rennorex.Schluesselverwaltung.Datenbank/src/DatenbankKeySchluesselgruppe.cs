/*
 * Lists, searches, reads, writes, counts and deletes key groups through a store object created per
 * call. The shared LastError field collects any error the store raises. Reads return null and log
 * when the argument is missing, the record is missing, or the record fails its own validation.
 * Writes and deletes report success as a bool taken from LastError after the store call. Deleting
 * a group also removes its assignments through DatenbankKeyZuordnung, but only after the group
 * itself has been deleted without error.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeySchluesselgruppe
    {
        /// <summary>
        /// Code 0 with empty text means no error. The write and delete methods below rely on this
        /// by treating any non-zero code as failure.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Method remove the last error
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Method to Get a List of Schluesselgruppen by Searchstring
        /// </summary>
        public static KeySchluesselgruppeCollection AlleSchluesselgruppenMit(string suche)
        {
            // Only null is rejected, so an empty search text goes on to the store. The store's
            // result, including null, is returned without any further check.
            if (suche is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselgruppe sg = new MongoKeySchluesselgruppe();
            sg.ErrorFired += Daten_ErrorFired;

            return sg.AlleSchluesselgruppenMit(suche);
        }

        /// <summary>
        /// Method to remove all entryies
        /// </summary>
        public static void RemoveAll()
        {
            // Nothing is returned, so callers learn about a failure only by reading LastError
            // afterwards.
            RemoveLastError();

            MongoKeySchluesselgruppe sg = new MongoKeySchluesselgruppe();
            sg.ErrorFired += Daten_ErrorFired;

            sg.RemoveAll();
        }

        /// <summary>
        /// Method to read Schluesselgruppe
        /// </summary>
        public static KeySchluesselgruppe LeseSchluesselgruppe(string schluesselgruppe)
        {
            // Unlike the search and delete methods, this one rejects an empty name as well as
            // null.
            if (string.IsNullOrEmpty(schluesselgruppe))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schlüsselgruppe ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselgruppe sg = new MongoKeySchluesselgruppe();
            sg.ErrorFired += Daten_ErrorFired;

            KeySchluesselgruppe schl = sg.LeseKeySchluesselgruppe(schluesselgruppe);
            if (schl is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Schlüsselgruppe konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), schluesselgruppe);
                return null;
            }

            // A stored record that fails validation is treated like a missing one: it is logged
            // and returned as null, so this method hands out only groups that passed validation.
            if (!schl.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schlüsselgruppe ist ungültig.");
                return null;
            }

            return schl;
        }

        /// <summary>
        /// Method to Get a List of Gruppen
        /// </summary>
        public static KeySchluesselgruppeCollection ListeAllerSchluesselgruppen()
        {
            RemoveLastError();

            MongoKeySchluesselgruppe schl = new MongoKeySchluesselgruppe();
            schl.ErrorFired += Daten_ErrorFired;

            // The store's collection is returned as is, and null handling is left to the caller.
            return schl.AlleKeySchluesselgruppen();
        }

        /// <summary>
        /// Method to Delete a Schluesselgruppe
        /// </summary>
        public static bool LoescheSchluesselgruppe(string schluesselgruppe)
        {
            // Only null is rejected here, so an empty name reaches the store unchanged.
            if (schluesselgruppe is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schlüsselgruppe ist null.");
                return false;
            }

            RemoveLastError();

            MongoKeySchluesselgruppe schl = new MongoKeySchluesselgruppe();
            schl.ErrorFired += Daten_ErrorFired;

            // The store reports failures through LastError; a failed delete keeps the assignments.
            schl.LoescheKeySchluesselgruppe(schluesselgruppe);
            if (LastError.FehlerCode != 0)
            { return false; }

            // If this second step fails, the group has already been deleted but the method still
            // returns false.
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(schluesselgruppe))
            { return false; }

            return true;
        }

        /// <summary>
        /// Schlüsselgruppe einlesen/aktualisieren
        /// </summary>
        /// <returns>true if update/create ok.</returns>
        public static bool SchreibeSchluesselgruppe(KeySchluesselgruppe schluesselgruppe, bool create)
        {
            if (schluesselgruppe is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schlüsselgruppe ist null.");
                return false;
            }

            // Validation happens before the store is touched and before LastError is cleared. An
            // invalid group therefore writes nothing and leaves LastError unchanged.
            if (!schluesselgruppe.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schlüsselgruppe ist ungültig.");
                return false;
            }

            RemoveLastError();

            MongoKeySchluesselgruppe shl = new MongoKeySchluesselgruppe();
            shl.ErrorFired += Daten_ErrorFired;

            // The store reports failures through LastError, so a set error code means the write failed.
            shl.SchreibeKeySchluesselgruppe(schluesselgruppe, create);
            if (LastError.FehlerCode != 0)
            { return false; }

            return true;
        }

        /// <summary>
        /// Method to count all Schluesselgruppen
        /// </summary>
        public static long CountAllSchluesselgruppe()
        {
            RemoveLastError();

            MongoKeySchluesselgruppe shl = new MongoKeySchluesselgruppe();
            shl.ErrorFired += Daten_ErrorFired;

            // The store's count is returned directly. A failed count shows up only through
            // LastError, not through the returned number.
            return shl.CountAllKeySchluesselgruppe();
        }
    }
}
