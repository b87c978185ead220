/*
 * Wraps MongoKeyZuordnung for reading, searching, writing and deleting assignments, checking
 * arguments before any database access. Each call makes a new data object and subscribes
 * Daten_ErrorFired; the boolean methods reset LastError first and report success as FehlerCode
 * still being 0 afterwards. Argument failures are logged and answered with null or false without
 * touching LastError, so LastError alone cannot tell them from database failures. Reads by id and
 * single writes run the entity's Validiere check and refuse invalid assignments. LastError here is
 * separate from the one kept by the user class.
 */
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyZuordnung
    {
        #region Eventhandlers
        /// <summary>
        /// Holds the most recent error from any assignment operation; FehlerCode 0 means none since
        /// the last reset, and every caller of this class shares it.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            // Mutates the current instance rather than replacing it, which is what the FehlerCode
            // checks after each data call rely on.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Nothing is returned; callers must read LastError to learn whether the removal failed.
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            mongodata.RemoveAll();
        }

        public static KeyZuordnungCollection AlleZuordnungenMit(string suche)
        {
            // Check if values are defined.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Der Suchbegriff ist leer.");
                return null;
            }
            // Only null was rejected above, so an empty search string still reaches
            // AlleZuordnungenMit.
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            return mongodata.AlleZuordnungenMit(suche);
        }
        public static KeyZuordnungCollection AlleZuordnungenMit(KeyZuordnung zuordnung)
        {
            // Check if values are defined.
            if (zuordnung == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Der Suchbegriff ist leer.");
                return null;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            // The whole assignment acts as the search pattern; how its fields are matched is
            // decided by FindeZuordnungen.
            return mongodata.FindeZuordnungen(zuordnung);
        }

        public static KeyZuordnung LeseZuordnung(string zuordnung)
        {
            // Check if values are defined.
            if (string.IsNullOrEmpty(zuordnung))
            {
                // Empty as well as null is rejected here, unlike the text search.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist null.");
                return null;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            var zuordnungresult = mongodata.LeseKeyZuordnung(zuordnung);

            // A missing record and an invalid stored record both give null, each with its own log
            // entry; the searched key is logged on a second line.
            if (zuordnungresult == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die Zuordnung konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), zuordnung);
                return null;
            }
            // Records read back are validated too, so an assignment stored in an invalid state is
            // never returned from here.
            if (!zuordnungresult.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist ungültig.");
                return null;
            }

            return zuordnungresult;
        }

        public static KeyZuordnungCollection ListeAllerZuordnungen()
        {
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            // The collection from AlleKeyZuordnungen is returned as is; errors are visible only
            // through LastError.
            return mongodata.AlleKeyZuordnungen();
        }

        public static bool LoescheZuordnung(string zuordnung)
        {
            // Check if values are defined.
            if (zuordnung == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            mongodata.LoescheKeyZuordnung(zuordnung);
            // True unless an error fired during the delete; the deletes by object, compound,
            // system and type below report the same way.
            return LastError.FehlerCode == 0;
        }

        public static bool LoescheZuordnung(KeyZuordnung zuordnung)
        {
            // Check if values are defined.
            if (zuordnung == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            mongodata.LoescheKeyZuordnung(zuordnung);
            return LastError.FehlerCode == 0;
        }

        public static bool LoescheZuordnungEinesSatzes(KeyCompound satz)
        {
            // Check if values are defined.
            if (satz == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Das übergebene Keycompound ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            // Deletes by the compound's Id, the same data call the string overload makes.
            mongodata.LoescheKeyZuordnungenEinesSatzes(satz.Id);
            return LastError.FehlerCode == 0;
        }

        public static bool LoescheKeyZuordnungenEinerSchliessanlage(KeySchliessanlage anlage)
        {
            // Check if values are defined.
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Schliessanlage ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            // The whole system object goes to the data layer, unlike the id-based deletes.
            mongodata.LoescheKeyZuordnungenEinerSchliessanlage(anlage);
            return LastError.FehlerCode == 0;
        }

        public static bool LoescheZuordnungEinesSatzes(string satz)
        {
            // Check if values are defined.
            if (satz == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Das übergebene Keycompound ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            mongodata.LoescheKeyZuordnungenEinesSatzes(satz);
            return LastError.FehlerCode == 0;
        }

        public static KeyZuordnungCollection ListeZuordnungenEinesParent(KeyMatrix typ, string satz)
        {
            // Check if values are defined.
            if (string.IsNullOrEmpty(satz))
            {
                // Rejects empty ids too; typ narrows the parent lookup to one matrix kind.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Das übergebene Keycompound ist null.");
                return null;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            return mongodata.ListeZuordnungenEinesParent(typ, satz);
        }

        public static bool LoescheZuordnungEinesSatzesEinesTyps(string satz, KeyMatrix typ)
        {
            // Check if values are defined.
            if (satz == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Das übergebene Keycompound ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            // Only assignments of this compound with the given matrix type are deleted.
            mongodata.LoescheKeyZuordnungenEinesSatzesEinesTyps(satz, typ);
            return LastError.FehlerCode == 0;
        }


        // Write.

        public static bool SchreibeZuordnung(KeyZuordnung zuordnung, bool create)
        {
            // Check if values are defined.
            if (zuordnung == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist null.");
                return false;
            }
            // Checked before any database access; an invalid assignment logs and returns false
            // with LastError untouched.
            if (!zuordnung.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist ungültig.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            mongodata.SchreibeKeyZuordnung(zuordnung, create);
            // create is passed through unchanged; the success check works like the deletes.
            return LastError.FehlerCode == 0;
        }

        public static bool SchreibeZuordnungenListe(KeyZuordnungCollection zuordnungen)
        {
            // Check if values are defined.
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Zuordnung ist null.");
                return false;
            }
            RemoveLastError();

            var mongodata = new MongoKeyZuordnung();
            mongodata.ErrorFired += Daten_ErrorFired;
            // Items are not validated here, and the result is true once the write call returns,
            // whatever LastError holds afterwards.
            mongodata.SchreibeListeKeyZuordnungen(zuordnungen);
            return true;
        }
        #endregion
    }
}
