using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Static access to key objects in MongoDB. Every public method clears LastError first and
    /// hooks a fresh Mongo instance to Daten_ErrorFired.
    /// </summary>
    public static class DatenbankKeyObjekt
    {
        /// <summary>
        /// Shared static state: concurrent calls overwrite each other's error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Ereignisbehandlung für Datenbankfehler.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }


        /// <summary>
        /// Verändert oder schreibt ein Objekt in die Datenbank.
        /// </summary>
        /// <param name="objekt">das Objekt</param>
        /// <param name="create">neues Objekt, dann true</param>
        public static bool SchreibeObjekt(KeyObjekt objekt, bool create)
        {
            // Invalid input is only logged and reported as false; LastError is not changed in that
            // case.
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return false;
            }

            if(!objekt.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist ungültig.");
                return false;
            }

            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            // Errors from the write show up in LastError and make the method return false.
            mongo.SchreibeKeyObjekt(objekt, create);

            return LastError.FehlerCode == 0;
        }

        /// <summary>
        /// Liste aller bekannten Objekte.
        /// </summary>
        /// <returns>Liste</returns>
        public static KeyObjektCollection ListeAllerObjekte()
        {
            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            return mongo.AlleKeyObjekte();
        }

        /// <summary>
        /// Liste aller Objekte, die einer Anlage zugeordnet sind.
        /// Weiterlesen bis zum KeyObjekt und Prüfung der Gültigkeit.
        /// </summary>
        /// <param name="anlage">die gewünschte Anlage</param>
        /// <returns>Liste der Objekte</returns>
        public static KeyObjektCollection AlleObjekteEinerAnlage(KeyAnlage anlage)
        {
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
                return null;
            }

            // Both Mongo instances report into the same LastError, so the last error raised wins.
            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;

            KeyZuordnungCollection zuordnungen = zuordnung.ObjekteEinerAnlage(anlage);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            return mongo.LeseObjekteAusZuordnungen(zuordnungen);
        }

        /// <summary>
        /// Liste aller Objekte, die einer Liegenschaft zugeordnet sind.
        /// Weiterlesen bis zum KeyObjekt und Prüfung der Gültigkeit.
        /// </summary>
        /// <param name="liegenschaft">die gewünschte Liegenschaft</param>
        /// <returns>Liste der Objekte</returns>
        public static KeyObjektCollection AlleObjekteEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            if (liegenschaft == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");
                return null;
            }

            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;

            // The assignments of the property (Liegenschaft) to its sites (Anlagen) are merged
            // with all site assignments into AnlageLiegenschaft pairs, and the objects are then
            // read through those pairs.
            KeyZuordnungCollection zuordnungenAnlagen = zuordnung.AnlagenEinerLiegenschaft(liegenschaft);
            if (zuordnungenAnlagen == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            KeyZuordnungCollection zuordnungenAlle = zuordnung.AlleZuordnungenEinesTyps(KeyMatrix.ObjektAnlage);
            if (zuordnungenAlle == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            KeyZuordnungCollection zuordnungen = DatenbankHelper.MigriereZuordnungen(zuordnungenAlle, zuordnungenAnlagen, KeyMatrix.AnlageLiegenschaft);

            return mongo.LeseObjekteAusZuordnungen(zuordnungen);
        }

        /// <summary>
        /// Löscht ein gewünschtes Objekt in der Datenbank.
        /// Löscht die Zuordnung der Objekte.
        /// </summary>
        /// <param name="objekt">GUID des zu löschenden Objekts</param>
        /// <returns>true für gelungen</returns>
        public static bool LoescheObjekt(string objekt)
        {
            // Only null is rejected here; an empty string goes on to the delete.
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return false;
            }

            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            // The object is deleted first and its assignments afterwards. A failed object delete
            // leaves the assignments; if the assignment delete fails, the object is already gone.
            // Both return false.
            mongo.LoescheKeyObjekt(objekt);
            if (LastError.FehlerCode != 0)
            {
                return false;
            }

            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(objekt))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Liest aus der Datenbank ein gewünschtes Objekt.
        /// </summary>
        /// <param name="objekt">das Objekt</param>
        /// <returns>das Objekt</returns>
        public static KeyObjekt LeseObjekt(string objekt)
        {
            // Unlike LoescheObjekt, this also rejects an empty string.
            if (string.IsNullOrEmpty(objekt))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            KeyObjekt keyObjekt = mongo.LeseKeyObjekt(objekt);
            if (keyObjekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das Objekt konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), objekt);
                return null;
            }

            // A stored object that fails validation is returned as null, the same as one that is
            // not found, although a different message is logged.
            if (!keyObjekt.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist ungültig.");
                return null;
            }

            return keyObjekt;
        }

        /// <summary>
        /// Liste aller Objekte, die einer Anlage zugeordnet sind.
        /// Weiterlesen bis zum KeyObjekt und Prüfung der Gültigkeit.
        /// Zuordnung wird gecheckt.
        /// </summary>
        /// <param name="anlage">die gewünschte Anlage</param>
        /// <returns>Liste der Objekte</returns>
        public static KeyObjektCheckedCollection ZuordnungenObjekteEinerAnlage(KeyAnlage anlage)
        {
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
                return null;
            }

            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            return mongo.ZuordnungenObjekteEinerAnlage(anlage);
        }

        /// <summary>
        /// Liste aller KeyObjekt, die einem Suchbegriff enthalten.
        /// </summary>
        /// <param name="suche">was soll gesucht werden</param>
        /// <returns>Liste der Objekte</returns>
        public static KeyObjektCollection AlleObjekteMit(string suche)
        {
            // Only null is rejected; an empty search term is passed through to the Mongo search.
            if(suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }
            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            return mongo.AlleObjekteMit(suche);
        }

        /// <summary>
        /// Löscht alle Objekte.
        /// </summary>
        public static void RemoveAll()
        {
            // Deletes every key object without touching any assignments.
            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            mongo.RemoveAll();
        }

        /// <summary>
        /// Anzahl aller Keyobjekte.
        /// </summary>
        public static long CountAllObjekt()
        {
            RemoveLastError();
            MongoKeyObjekt mongo = new MongoKeyObjekt();
            mongo.ErrorFired += Daten_ErrorFired;

            // The count comes back as long, straight from the Mongo layer.
            return mongo.CountAllKeyObjekt();
        }
    }
}
