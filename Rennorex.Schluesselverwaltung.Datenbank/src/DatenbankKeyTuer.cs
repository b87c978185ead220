/*
 * Provides static door operations over MongoKeyTuer: counting, listing, searching, reading,
 * writing and deleting doors, and collecting the doors linked to a plant, property or object. The
 * plant and property lookups first gather assignment records through MongoKeyZuordnung and, for
 * properties, DatenbankKeyMigrationTuer. They combine these with
 * DatenbankHelper.MigriereZuordnungen and then read the doors the result names. Each call that
 * passes its argument checks resets the shared static LastError and subscribes Daten_ErrorFired on
 * its new accessors, so data-layer errors from that call are collected there. Deleting a door also
 * removes its assignments through DatenbankKeyZuordnung.
 */
using System.Reflection;

using FluentValidation;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyTuer
    {
        /// <summary>
        /// Shared by every call of this class; code 0 means no error event since the last reset.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Stores the accessor's event argument itself, replacing the earlier reference.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Clears the referenced instance in place, so an argument object received in an earlier
        /// event is reset too.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #region Allgemein

        public static long CountAllTueren()
        {
            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // A count alone cannot show a failure, so LastError has to be checked to tell a failed
            // count from a real one.
            return mongoDb.CountAllKeyTuer();
        }

        #endregion

        #region RemoveAll

        public static void RemoveAll()
        {
            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // Nothing is returned; failure of the bulk removal shows only in LastError.
            mongoDb.RemoveAll();
        }

        #endregion

        #region KeyTuer

        /// <summary>
        /// Retourniert alle Türen einer bestimmten Anlage
        /// </summary>
        /// <param name="anlage">Ausgewählte Anlage</param>
        /// <returns>Eine List von Türen bzw. null</returns>
        public static KeyTuerCollection AlleTuerenEinerAnlage(KeyAnlage anlage)
        {
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;
            // Both accessors report to the same handler, so an error from either read lands in
            // LastError, a later one replacing an earlier one.
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += Daten_ErrorFired;
            // Reads the assignments held by the plant; a null result aborts the lookup.
            var zuordnungenAnlage = mongoZuordnung.ObjekteEinerAnlage(anlage);
            if (zuordnungenAnlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            // Reads every assignment of type TuerObjekt, regardless of plant, as the second input
            // to the combination below.
            var zuordnungenAll = mongoZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.TuerObjekt);
            if (zuordnungenAll == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            // Both assignment sets are combined by DatenbankHelper into assignments of type
            // TuerenAnlage, which are then used to read the doors.
            var zuordnungen = DatenbankHelper.MigriereZuordnungen(zuordnungenAll, zuordnungenAnlage, KeyMatrix.TuerenAnlage);

            // Reads the doors named by the combined assignments.
            return mongoDb.LeseTuerenAusZuordnungen(zuordnungen);
        }

        /// <summary>
        /// Retourniert alle Türen einer bestimmten Liegenschaft
        /// </summary>
        /// <param name="liegenschaft">Ausgewählte Liegenschaft</param>
        /// <returns>Eine List von Türen bzw. null</returns>
        public static KeyTuerCollection AlleTuerenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            if (liegenschaft == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += Daten_ErrorFired;
            // Reads the plant assignments of the property; a null result aborts the lookup.
            var anlagenZuordnung = mongoZuordnung.AnlagenEinerLiegenschaft(liegenschaft);
            if (anlagenZuordnung == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            // The door-to-plant links come from DatenbankKeyMigrationTuer rather than from an
            // accessor subscribed here; this method checks only for a null result.
            var allTuerZuAnlage = DatenbankKeyMigrationTuer.TuerenAllerAnlagen();
            if (allTuerZuAnlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            // The plant assignments of the property are combined with all door-to-plant links into
            // TuerenLiegenschaft assignments.
            var zuordnungen = DatenbankHelper.MigriereZuordnungen(allTuerZuAnlage, anlagenZuordnung, KeyMatrix.TuerenLiegenschaft);

            return mongoDb.LeseTuerenAusZuordnungen(zuordnungen);
        }
        /// <summary>
        /// Retourniert alle Türen eines bestimmten Objektes
        /// </summary>
        /// <param name="objekt">Ausgewähltes Objekt</param>
        /// <returns>Eine List von Türen bzw. null</returns>
        public static KeyTuerCollection AlleTuerenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;
            var mongoZuordnung = new MongoKeyZuordnung();
            mongoZuordnung.ErrorFired += Daten_ErrorFired;
            // The object's door assignments are used directly, without the combination step of the
            // plant and property lookups.
            var zuordnungen = mongoZuordnung.TuerenEinesObjekts(objekt);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            return mongoDb.LeseTuerenAusZuordnungen(zuordnungen);
        }
        /// <summary>
        /// Retourniert alle Türen, die das Suchmuster enthalten
        /// </summary>
        /// <param name="suche">Ausgewähltes Suchmuster</param>
        /// <returns>Eine Liste von Türen bzw. null</returns>
        public static KeyTuerCollection AlleTuerenMit(string suche)
        {
            // Only null is rejected; an empty search string is forwarded to the accessor as it is.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            return mongoDb.AlleTuerenMit(suche);
        }
        /// <summary>
        /// Prüft die Tür auf syncid
        /// </summary>
        /// <param name="tuer">syncid der Tür</param>
        /// <returns>Türen mit dieser syncid bzw. null</returns>
        public static KeyTuerCollection TuerMitSyncid(string tuer)
        {
            // Null or empty ids are rejected; a valid id yields a collection, so more than one
            // door with that id can be returned.
            if (string.IsNullOrEmpty(tuer))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            return mongoDb.TuerMitSyncid(tuer);
        }
        /// <summary>
        /// Retourniert eine Tür
        /// </summary>
        /// <param name="tuer">syncid der Tür</param>
        /// <returns>Eine Tür bzw. null</returns>
        public static KeyTuer LeseTuer(string tuer)
        {
            if (string.IsNullOrEmpty(tuer))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            var keyTuer = mongoDb.LeseKeyTuer(tuer);
            if (keyTuer == null)
            {
                // A missing door is logged twice, first with the message and then with the
                // requested id.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Tür konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), tuer);
                return null;
            }
            // A loaded door that fails its own validation is logged and returned as null, so by
            // the result alone callers cannot tell it apart from a missing door.
            if (!keyTuer.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist ungültig.");
                return null;
            }
            return keyTuer;
        }

        /// <summary>
        /// Retourniert alle Türen
        /// </summary>
        /// <returns>Eine List von Türen bzw. null</returns>
        public static KeyTuerCollection ListeAllerTueren()
        {
            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            // The accessor's collection, or null, is handed back unchecked.
            return mongoDb.AlleKeyTueren();
        }

        /// <summary>
        /// Löscht eine Tür
        /// </summary>
        /// <param name="tuer">Tür</param>
        public static bool LoescheTuer(string tuer)
        {
            // Only null is rejected here, so an empty id still reaches the delete.
            if (tuer == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            mongoDb.LoescheKeyTuer(tuer);
            // An error from the door delete stops the method before the assignments are touched,
            // so they stay in place.
            if (LastError.FehlerCode != 0)
            {
                return false;
            }

            // Then removes the assignment records for the door id; a false from that call makes
            // the method return false even though the door is already deleted.
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(tuer))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Speichert eine Tür
        /// </summary>
        /// <param name="tuer">Tür</param>
        /// <param name="create">True, wenn das Objekt neu ist</param>
        public static bool SchreibeTuer(KeyTuer tuer, bool create)
        {
            if (tuer == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return false;
            }
            // An invalid door is rejected before any database access and before LastError is
            // reset.
            if (!tuer.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist ungültig.");
                return false;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            mongoDb.SchreibeKeyTuer(tuer, create);

            // Errors from the write are reported through LastError and give false.
            return LastError.FehlerCode == 0;
        }
        /// <summary>
        /// Checks the object, resets LastError and returns the accessor's checked-door collection
        /// for that object; a null objekt is logged and returns null.
        /// </summary>
        public static KeyTuerCheckedCollection ZuordnungenTuerenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();

            var mongoDb = new MongoKeyTuer();
            mongoDb.ErrorFired += Daten_ErrorFired;

            return mongoDb.ZuordnungenTuerenEinesObjekts(objekt);
        }
        #endregion KeyTuer
    }
}
