/*
 * Exposes static methods over MongoKeyKastenHaken that read, list, change, write and delete the
 * links between key cabinets and hooks. Each method first checks its arguments, logging and
 * returning null or false when they are missing. It then resets LastError, creates a new accessor,
 * subscribes Daten_ErrorFired to its ErrorFired event and forwards the call. Errors from the data
 * layer therefore surface only through the shared static LastError field, which some methods read
 * back to build their bool result. Callers wanting error details must read LastError right after
 * the call, before the next call resets it.
 */
using System.Reflection;

using FluentValidation;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyKastenHaken
    {
        /// <summary>
        /// Shared by every call of this class; a FehlerCode of 0 is read as success by the write
        /// and delete methods below.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Replaces the reference, so LastError then points at the event argument object the
        /// accessor raised.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Resets the fields of the instance LastError currently references instead of creating a
        /// new one, so an argument object received earlier is cleared too.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #region RemoveAll

        /// <summary>
        /// The method returns nothing, so LastError.FehlerCode is the only sign that removing all
        /// cabinet-hook records failed.
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            mongoDb.RemoveAll();
        }

        #endregion

        #region KeyKastenHaken

        /// <summary>
        /// Retourniert Kasten-Haken
        /// </summary>
        /// <param name="schluesselkasten">syncid des Schlüsselkasten</param>
        /// <param name="hakenid">syncid des Hakens</param>
        /// <returns>Ein Kasten-Haken bzw. null</returns>
        public static KeyKastenHaken LeseKeyKastenHaken(string schluesselkasten, string hakenid)
        {
            // Both ids are checked before RemoveLastError runs, so a rejected call leaves
            // LastError as the previous call left it.
            if (string.IsNullOrEmpty(schluesselkasten))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }
            if (string.IsNullOrEmpty(hakenid))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // A null result is logged as not found; the caller gets null either way, and LastError
            // shows whether an error event occurred as well.
            var keyKastenHaken = mongoDb.LeseKeyKastenHaken(schluesselkasten, hakenid);
            if (keyKastenHaken == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Tür konnte nicht gefunden werden.");
                return null;
            }

            return keyKastenHaken;
        }

        /// <summary>
        /// Retourniert Kasten-Haken
        /// </summary>
        /// <param name="zeiger">syncid des Kasten-Haken</param>
        /// <returns>Ein Kasten-Haken bzw. null</returns>
        public static KeyKastenHaken LeseKeyKastenHaken(string zeiger)
        {
            // Looks the record up by its own id instead of by cabinet plus hook id; otherwise the
            // flow matches the two-argument overload.
            if (string.IsNullOrEmpty(zeiger))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            var keyKastenHaken = mongoDb.LeseKeyKastenHaken(zeiger);
            if (keyKastenHaken == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Tür konnte nicht gefunden werden.");
                return null;
            }

            return keyKastenHaken;
        }

        /// <summary>
        /// Löscht Kasten-Haken
        /// </summary>
        /// <param name="zeiger">syncid des Kasten-Haken</param>
        public static void LoescheKeyKastenHakenEinesSchluesselkastens(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // No result is returned, so success can only be judged from LastError after this call.
            mongoDb.LoescheKeyKastenHakenEinesSchluesselkastens(zeiger);
        }

        /// <summary>
        /// Retourniert alle Kästen-Haken
        /// </summary>
        /// <param name="schluesselkasten">syncid des Schluesselkasten</param>
        /// <returns>Eine List von Kasten-Haken bzw. null</returns>
        public static KeyKastenHakenCollection AlleKeyKastenHakenEinesSchluesselkastens(string schluesselkasten)
        {
            if (string.IsNullOrEmpty(schluesselkasten))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // The accessor's collection, or null, is handed back unchecked.
            return mongoDb.AlleKeyKastenHakenEinesSchluesselkastens(schluesselkasten);
        }

        /// <summary>
        /// Ändert die Zuordnung des Hakens
        /// </summary>
        /// <param name="schluesselkastenid">syncid des Kasten</param>
        /// <param name="schluesselid">syncid des Schlüssels</param>
        /// <param name="hakenid">syncid des Hakens</param>
        public static bool AendereKeyKastenHaken(string schluesselkastenid, string schluesselid, string hakenid)
        {
            // All three ids must be non-empty; any missing one returns false before LastError is
            // reset.
            if (string.IsNullOrEmpty(schluesselkastenid))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }
            if (string.IsNullOrEmpty(schluesselid))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }
            if (string.IsNullOrEmpty(hakenid))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }
            
            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // The result is the accessor's own bool, not a LastError check as in the write and
            // delete methods.
            return mongoDb.AendereKeyKastenHaken(schluesselkastenid, schluesselid, hakenid);
        }
        
        /// <summary>
        /// Retourniert alle Kasten-Haken
        /// </summary>
        /// <returns>Eine List von Kasten-Haken bzw. null</returns>
        public static KeyKastenHakenCollection ListeAllerKeyKastenHaken()
        {
            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // Any null result is passed straight on, with error details only in LastError.
            return mongoDb.AlleKeyKastenHaken();
        }

        /// <summary>
        /// Retourniert alle Kästen-Haken
        /// </summary>
        ///  <param name="kasten">Schlüsselkasten, zu dem der Haken gehört</param>
        /// <returns>Eine List von Kasten-Haken bzw. null</returns>
        public static KeyKastenHakenCollection ListeAllerKeyKastenHakenEinesSchluesselkastens(string kasten)
        {
            // Makes the same accessor call as AlleKeyKastenHakenEinesSchluesselkastens but without
            // the argument check, so a null or empty kasten reaches the accessor.
            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            return mongoDb.AlleKeyKastenHakenEinesSchluesselkastens(kasten);
        }

        /// <summary>
        /// Löscht Kasten-Haken
        /// </summary>
        /// <param name="tuer">Kasten-Haken</param>
        public static bool LoescheKeyKastenHaken(string tuer)
        {
            // Null and empty ids are rejected before the delete.
            if (string.IsNullOrEmpty(tuer))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // The delete returns nothing, so the result below depends on LastError having been
            // reset to code 0 before this call.
            mongoDb.LoescheKeyKastenHaken(tuer);

            // This is false when the delete reported an error; details appear in LastError.
            return LastError.FehlerCode == 0;
        }
        /// <summary>
        /// Speichert Kasten-Haken
        /// </summary>
        /// <param name="tuer">Kasten-Haken</param>
        /// <param name="create">True, wenn das Objekt neu ist</param>
        public static bool SchreibeKeyKastenHaken(KeyKastenHaken tuer, bool create)
        {
            if (tuer == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }
            // Validiere returns a FluentValidation result; an invalid object is rejected without
            // touching the database.
            if (!tuer.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist ungültig.");
                return false;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            mongoDb.SchreibeKeyKastenHaken(tuer, create);

            // Example: if the write raises ErrorFired with code 5, Daten_ErrorFired stores that
            // argument and this returns false; with no event the code stays 0 from the reset and
            // the result is true.
            return LastError.FehlerCode == 0;
        }
        /// <summary>
        /// Speichert Kasten-Haken
        /// </summary>
        /// <param name="zuordnungen">Kasten-Haken</param>
        public static bool SchreibeKastenHakenListe(KeyKastenHakenCollection zuordnungen)
        {
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return false;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyKastenHaken();
            mongoDb.ErrorFired += Daten_ErrorFired;

            mongoDb.SchreibeListeKeyKastenHaken(zuordnungen);

            // The result does not depend on LastError, so a caller who needs to know whether the
            // list write raised an error must read LastError.FehlerCode.
            return true;
        }
        #endregion KeyKastenHaken
    }
}
