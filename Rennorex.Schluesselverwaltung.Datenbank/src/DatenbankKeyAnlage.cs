/*
 * Gives the rest of the program static access to stored Anlage records, delegating each operation
 * to a newly created MongoKeyAnlage. Each call that reaches the store first resets the shared
 * LastError and then subscribes Daten_ErrorFired to the store object. Errors raised during the
 * call therefore end up in LastError for the caller, and for LoescheAnlage and SchreibeAnlage, to
 * read afterwards. Read methods check their input and return null when it is missing or unusable,
 * logging the reason. Deleting an Anlage also removes its Zuordnungen through
 * DatenbankKeyZuordnung.
 */
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{/// <summary>
 /// Diese Klasse stellt die Schnittstelle zwischen MongoDB und Software dar.
 /// </summary>
    public static class DatenbankKeyAnlage
    {
        /// <summary>
        /// Returns the count reported by the store; any error it raises is left in LastError.
        /// </summary>
        public static long CountAllAnlage()
        {
            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            return daten.CountAllKeyAnlage();
        }

        /// <summary>
        /// Replaces the LastError reference with the store's event argument instead of copying its
        /// fields. The next RemoveLastError therefore resets that event object in place.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Resets the shared error object in place. Methods call this after their argument checks,
        /// so an early null-argument return leaves the previous call's error in LastError.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Assignments of every Anlage to the given Liegenschaft, as returned directly by the
        /// store.
        /// </summary>
        public static KeyAnlageCheckedCollection ZuordnungenAnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            if (liegenschaft == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");

                return null;
            }

            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            return daten.ZuordnungenAnlagenEinerLiegenschaft(liegenschaft);
        }

        /// <summary>
        /// Works in two steps: it first loads the Zuordnungen of the Liegenschaft and then reads
        /// the Anlagen those Zuordnungen refer to.
        /// </summary>
        public static KeyAnlageCollection AlleAnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            if (liegenschaft == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");

                return null;
            }

            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zDat = new MongoKeyZuordnung();

            // Both store objects report to the same handler, so an error from either step lands in
            // LastError.
            zDat.ErrorFired += Daten_ErrorFired;

            KeyZuordnungCollection zuordnungen = zDat.AnlagenEinerLiegenschaft(liegenschaft);

            // A null result from the first step stops the lookup before any Anlage is read.
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");

                return null;
            }

            return daten.LeseAnlagenAusZuordnungen(zuordnungen);
        }

        public static KeyAnlageCollection AlleAnlagenMit(string suche)
        {
            // Only null is rejected; an empty search term is passed to the store.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");

                return null;
            }

            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleAnlagenMit(suche);
        }

        /// <summary>
        /// Resets LastError and then has the store remove every Anlage; the outcome is visible only
        /// through LastError.
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            daten.RemoveAll();
        }

        public static KeyAnlage LeseAnlage(string anlage)
        {
            // Unlike the other checks in this class, an empty key is rejected here as well as
            // null.
            if (string.IsNullOrEmpty(anlage))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");

                return null;
            }

            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            KeyAnlage kA = daten.LeseKeyAnlage(anlage);

            // The missing key is logged as a second entry so the log shows which Anlage was not
            // found.
            if (kA == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Anlage konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), anlage);

                return null;
            }

            // Gültigkeit prüfen
            if (!kA.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist ungültig.");

                return null;
            }

            return kA;
        }

        public static KeyAnlageCollection ListeAllerAnlagen()
        {
            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            return daten.AlleKeyAnlagen();
        }

        public static bool LoescheAnlage(string anlage)
        {
            // Deletion order matters: the Anlage is removed first, and its Zuordnungen only once
            // the store has reported no error. A failure in either step gives false.
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");

                return false;
            }

            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            daten.LoescheKeyAnlage(anlage);
            // Reliable only because LastError was reset above; a non-zero code here can only come
            // from this delete.
            if (LastError.FehlerCode != 0)
            { return false; }

            // Removes the Zuordnungen stored under the same key, so no assignments remain that
            // point to the deleted Anlage.
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(anlage))
            { return false; }

            return true;
        }

        public static bool SchreibeAnlage(KeyAnlage anlage, bool create)
        {
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");

                return false;
            }

            // Gültigkeit prüfen
            if (!anlage.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist ungültig.");

                return false;
            }

            RemoveLastError();

            MongoKeyAnlage daten = new MongoKeyAnlage();

            daten.ErrorFired += Daten_ErrorFired;

            // The create flag is passed through unchanged to the store.
            daten.SchreibeKeyAnlage(anlage, create);


            // Failures reported by the store appear through LastError and give false.
            return LastError.FehlerCode == 0;
        }

        /// <summary>
        /// Shared by every method of the class; code 0 with empty text means the last store call
        /// reported no error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
    }
}
