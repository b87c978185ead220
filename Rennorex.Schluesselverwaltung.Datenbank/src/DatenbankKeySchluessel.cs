/*
 * A static facade reads, writes and deletes key records. Each call creates fresh Mongo store
 * objects, hooks their ErrorFired event to one shared handler, and delegates the work to them.
 * Public methods reject null input with a log entry and a null or false result. After that check
 * they reset LastError before touching a store, so callers can inspect LastError.FehlerCode after
 * a call, where zero means no error was reported. Lookups by installation, property, door, object,
 * cylinder or key box first fetch assignment records, in some cases pass them with migrated
 * assignments through DatenbankHelper, and then resolve keys via LeseSchluesselAusZuordnungen.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Xml;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Apart from LastError the class keeps no state between calls, and that one static field is
    /// shared by every method and every thread, so a later call can overwrite an earlier call's
    /// error.
    /// </summary>
    public static class DatenbankKeySchluessel
	{
		/// <summary>
		/// Last error reported by any store subscribed in this class; it starts as code 0 with
		/// empty text. Callers read FehlerCode after a call, since most methods return only null or
		/// false on failure.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		/// <summary>
		/// Shared handler for every store's ErrorFired event. It keeps the event argument object
		/// itself, so each new error replaces the previous one and the last reported error wins.
		/// </summary>
		private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			LastError = e;
		}

		/// <summary>
		/// Clears code and text in place on whatever object LastError references, which after an
		/// error is the event argument instance stored by Daten_ErrorFired. Methods call this only
		/// after their null checks, so a rejected null argument leaves the previous error visible.
		/// </summary>
		private static void RemoveLastError()
		{
			LastError.FehlerCode = 0;
			LastError.FehlerText = string.Empty;
		}

		/// <summary>
		/// The parameterless wrappers follow one pattern: reset the error, create a new store,
		/// subscribe the handler, and return the store result unchanged, including a null result.
		/// </summary>
		public static KeySchluesselExtendedCollection AlleAusleihbarenSchluesselExtended()
		{
			RemoveLastError();
			var ksdb = new MongoKeySchluessel();
			ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.AlleAusleihbarenSchluesselExtended();
		}

        /// <summary>
        /// Removes every key record through the store; the outcome is visible only through
        /// LastError.
        /// </summary>
        public static void RemoveAll()
        {
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            ksdb.RemoveAll();
        }

        public static KeySchluesselCollection AlleAusleihbarenSchluessel()
        {
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.AlleAusleihbarenSchluessel();
        }

        public static KeySchluesselCollection AlleNullBestandSchluessel()
        {
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.NullBestandSchluessel();
        }

        public static KeySchluesselCollection AlleFreigegebenenSchluessel()
        {
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.AlleFreigegebenenSchluessel();
        }

        public static KeySchluesselCollection AlleGesperrteSchluessel()
        {
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.AlleGesperrteSchluessel();
        }

		/// <summary>
		/// Only null is rejected here; an empty search string is passed on to the store.
		/// </summary>
		public static KeySchluesselCollection SchluesselMitSyncid(string suche)
		{
			if (suche == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
				return null;
			}

			RemoveLastError();
			var ksdb = new MongoKeySchluessel();
			ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.SchluesselMitSyncid(suche);
		}

		public static KeySchluesselCollection AlleSchluesselEinerAnlage(KeyAnlage anlage)
		{
			if (anlage == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
				return null;
			}

			RemoveLastError();
			var ksdb = new MongoKeySchluessel();
			ksdb.ErrorFired += Daten_ErrorFired;
			var zdb = new MongoKeyZuordnung();
			zdb.ErrorFired += Daten_ErrorFired;
			// The installation's assignments come first; if they are null the method stops before
			// any migration data is loaded.
			var zuordnungen = zdb.ObjekteEinerAnlage(anlage);
			if (zuordnungen == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}

			// The key assignments of all objects are the migration input, handed with the
			// installation's assignments to MigriereZuordnungen, whose result decides which keys
			// are read.
			var allMigratedZuordnung = DatenbankKeyMigrationSchluessel.SchluesselAllerObjekte();
			if (allMigratedZuordnung == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}

			// Each lookup passes its own matrix type to the migration helper: SchluesselAnlage here, SchluesselLiegenschaft
			// for properties and SchluesselTuer for doors.
			var migratedZuordnungen = DatenbankHelper.MigriereZuordnungen(allMigratedZuordnung, zuordnungen, KeyMatrix.SchluesselAnlage);
			return ksdb.LeseSchluesselAusZuordnungen(migratedZuordnungen);
		}

        public static KeySchluesselCollection AlleSchluesselEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            if (liegenschaft == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            var zdb = new MongoKeyZuordnung();
            zdb.ErrorFired += Daten_ErrorFired;
            // Here the base set is the installations of the property, and the migration input is
            // the key list of all installations.
            var zuordnungen = zdb.AnlagenEinerLiegenschaft(liegenschaft);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            var allMigratedZuordnung = DatenbankKeyMigrationSchluessel.SchluesselAllerAnlagen();
            if (allMigratedZuordnung == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            var migratedZuordnungen = DatenbankHelper.MigriereZuordnungen(allMigratedZuordnung, zuordnungen, KeyMatrix.SchluesselLiegenschaft);
            return ksdb.LeseSchluesselAusZuordnungen(migratedZuordnungen);
        }

        public static KeySchluesselCollection AlleSchluesselEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            if (schliessanlage == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            var zdb = new MongoKeyZuordnung();
            zdb.ErrorFired += Daten_ErrorFired;
            // Unlike the installation, property and door lookups, no migration step happens here;
            // keys are resolved straight from the locking system's assignments.
            var zuordnungen = zdb.SchluesselEinerSchliessanlage(schliessanlage);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            return ksdb.LeseSchluesselAusZuordnungen(zuordnungen);
        }

        /// <summary>
        /// The migration input here comes from the assignment store by type Schliessplan, not from
        /// DatenbankKeyMigrationSchluessel.
        /// </summary>
        public static KeySchluesselCollection AlleSchluesselEinerTuer(KeyTuer tuer)
        {
            if (tuer == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            var zdb = new MongoKeyZuordnung();
            zdb.ErrorFired += Daten_ErrorFired;
            // The door's cylinder assignments form the base set for the migration step.
            var zuordnungen = zdb.ZylinderEinerTuer(tuer);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // The same assignment store serves both queries, so both report into LastError through
            // one subscription.
            var allMigratedZuordnung = zdb.AlleZuordnungenEinesTyps(KeyMatrix.Schliessplan);
            if (allMigratedZuordnung == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            var migratedZuordnungen = DatenbankHelper.MigriereZuordnungen(allMigratedZuordnung, zuordnungen, KeyMatrix.SchluesselTuer);
            return ksdb.LeseSchluesselAusZuordnungen(migratedZuordnungen);
        }

        /// <summary>
        /// Gathers keys assigned directly to the object plus keys reachable through its doors,
        /// following door to cylinder to key assignments, and merges all of them before resolving
        /// key records.
        /// </summary>
        public static KeySchluesselCollection AlleSchluesselEinesObjekt(KeyObjekt objekt)
        {
            if (objekt == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            var zdb = new MongoKeyZuordnung();
            zdb.ErrorFired += Daten_ErrorFired;
            var zuordnungen = zdb.SchluesselEinesObjekts(objekt);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Each door assignment's RechterWert is passed as the door for the cylinder query.
            var tzuordnungen = zdb.TuerenEinesObjekts(objekt);
            if (tzuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            var zylinderZuordnungen = new KeyZuordnungCollection();
            // Cylinder assignments of all doors are folded into one collection, one store query
            // per door. With no doors the loop is skipped, the collection stays empty, and only
            // the direct assignments remain at the end.
            foreach (var tuerZuordnung in tzuordnungen)
            {
                var zylinderDerTuer = zdb.ZylinderEinerTuer(tuerZuordnung.RechterWert);
                zylinderZuordnungen = DatenbankHelper.FuehreZuordnungenZusammen(zylinderZuordnungen, zylinderDerTuer);
            }
            var schluesselEinerTuerenZuordnungen = new KeyZuordnungCollection();
            // Second hop: each cylinder's key assignments are queried and merged the same way, one
            // store query per cylinder.
            foreach (var zylinderZuordnung in zylinderZuordnungen)
            {
                var schluesselDesZylinders = zdb.SchluesselEinesZylinders(zylinderZuordnung.RechterWert);
				schluesselEinerTuerenZuordnungen = DatenbankHelper.FuehreZuordnungenZusammen(schluesselEinerTuerenZuordnungen, schluesselDesZylinders);
            }

            // Door-derived key assignments and the object's direct ones form the final set.
            var alleZuordnungen = DatenbankHelper.FuehreZuordnungenZusammen(schluesselEinerTuerenZuordnungen, zuordnungen);

            return ksdb.LeseSchluesselAusZuordnungen(alleZuordnungen);
        }

        /// <summary>
        /// Liesst alle Schlüssel eines Schlüsselkastens aus.
        /// </summary>
        /// <param name="schluesselkasten">Schlüsselkasten, dessen Schlüssel ausgelesen werden sollen.</param>
        /// <returns>Liste mit den Schlüsseln.</returns>
        public static KeySchluesselPlusCollection AlleSchluesselEinesSchluesselkastens(KeySchluesselkasten schluesselkasten)
        {
            if (schluesselkasten == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            var zdb = new MongoKeyZuordnung();
            zdb.ErrorFired += Daten_ErrorFired;
            var hdb = new MongoKeyKastenHaken();
            hdb.ErrorFired += Daten_ErrorFired;

            // Both the box's key assignments and its hook records are required; either null aborts
            // with null before any key is read.
            var zuordnungen = zdb.SchluesselEinesSchluesselkastens(schluesselkasten);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Hooks are loaded once for the box and searched per key in FindeSchluesselInKasten,
            // rather than with one query per key.
            var haken = hdb.AlleKeyKastenHakenEinesSchluesselkastens(schluesselkasten.Id);
            if (haken == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            var schluesselListe = ksdb.LeseSchluesselAusZuordnungen(zuordnungen);
            if (schluesselListe == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            var schluesselPlusListe = new KeySchluesselPlusCollection();
            // Each key is wrapped with its hook text and the box's Bezeichnung, keeping the order
            // returned by LeseSchluesselAusZuordnungen.
            foreach (var keySchluessel in schluesselListe)
            {
                var sp = new KeySchluesselPlus(keySchluessel);
                sp.Hakendaten = FindeSchluesselInKasten(haken, keySchluessel);
                sp.Schluesselkasten = schluesselkasten.Bezeichnung;
                schluesselPlusListe.Add(sp);
            }
            return schluesselPlusListe;
        }

        /// <summary>
        /// Builds the hook text for one key from the hook records whose SchluesselId equals the
        /// key's Id. When Datenfunktionen.GetMatrix().HakenVerwaltungAlt is set, the key's own
        /// Haken field is returned and the records are ignored. For matching hooks 3 and 7 the loop
        /// yields "3 " and then "3 , 7"; no match gives an empty string.
        /// </summary>
        private static string FindeSchluesselInKasten(KeyKastenHakenCollection haken, KeySchluessel schluessel)
        {
            var hakenliste = string.Empty;
            if (Datenfunktionen.GetMatrix().HakenVerwaltungAlt)
			    return schluessel.Haken;
            foreach (var keyKastenHaken in haken)
            {
                if (schluessel.Id == keyKastenHaken.SchluesselId)
                {
                    if (string.IsNullOrEmpty(hakenliste))
                    {
                        hakenliste += keyKastenHaken.HakenNummer.ToString() + " ";
                    }
                    else
                    {
                        hakenliste += ", " + keyKastenHaken.HakenNummer;
                    }
                }
            }
            return hakenliste;
        }

		/// <summary>
		/// Returns the raw key assignments of a cylinder, not key records; the store used here is
		/// the assignment store.
		/// </summary>
		public static KeyZuordnungCollection SchluesselEinesZylinders(KeyZylinder zylinder)
		{
			if (zylinder == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
				return null;
			}

			RemoveLastError();
			var ksdb = new MongoKeyZuordnung();
			ksdb.ErrorFired += Daten_ErrorFired;
			var zuordnungen = ksdb.SchluesselEinesZylinders(zylinder);
			if (zuordnungen == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}

			return zuordnungen;
		}

		/// <summary>
		/// Runs the same cylinder query as SchluesselEinesZylinders, then resolves the assignments
		/// to key records without any migration step.
		/// </summary>
		public static KeySchluesselCollection AlleSchluesselEinesZylinders(KeyZylinder zylinder)
		{
			if (zylinder == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
				return null;
			}

			RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			var zdb = new MongoKeyZuordnung();
			zdb.ErrorFired += Daten_ErrorFired;
            var zuordnungen = zdb.SchluesselEinesZylinders(zylinder);
            if (zuordnungen == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
			return ksdb.LeseSchluesselAusZuordnungen(zuordnungen);
		}

	    /// <summary>
	    /// Only null is rejected; the search term reaches the store unchanged.
	    /// </summary>
	    public static KeySchluesselCollection AlleSchluesselMit(string suche)
	    {
	        if (suche == null)
	        {
	            LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
	            return null;
	        }

	        RemoveLastError();
	        var ksdb = new MongoKeySchluessel();
	        ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.AlleSchluesselMit(suche);
	    }

        /// <summary>
        /// Returns the store's count unchanged; LastError shows whether the store reported an
        /// error.
        /// </summary>
        public static long CountAllSchluessel()
        {
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            return ksdb.CountAllKeySchluessel();
        }

		public static long CountAllSchluesselNullBestand()
		{
			RemoveLastError();
			var ksdb = new MongoKeySchluessel();
			ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.CountAllKeySchluesselNullBestand();
		}

		/// <summary>
		/// Reloads the key by Id, so the stock comes from the stored record rather than the passed
		/// compound. Null input, a missing or invalid record, and a Bestand of zero or less all
		/// yield false.
		/// </summary>
		public static bool HasBestand(KeyCompound schluessel)
	    {
		    if (schluessel == null)
			    return false;
			var orgSchluessel = LeseSchluessel(schluessel.Id);
		    if (orgSchluessel == null)
			    return false;
			return orgSchluessel.Bestand > 0;
	    }

		/// <summary>
		/// Rejects empty as well as null Ids. A record that is not found logs a message plus the
		/// Id. One failing Validiere also gives null, so the return value does not tell the two
		/// cases apart.
		/// </summary>
		public static KeySchluessel LeseSchluessel(string schluessel)
		{
			if (string.IsNullOrEmpty(schluessel))
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
				return null;
			}

			RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			var kschl = ksdb.LeseKeySchluessel(schluessel);
			if (kschl == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der Schlüssel konnte nicht gefunden werden.");
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), schluessel);
				return null;
			}

			if (!kschl.Validiere().IsValid)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist ungültig.");
				return null;
			}

			return kschl;
		}

        /// <summary>
        /// Returns the plain key list without hook or box details; ListeAllerSchluesselBericht
        /// builds the enriched form.
        /// </summary>
        public static KeySchluesselCollection ListeAllerSchluessel()
		{
			RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
			return ksdb.AlleKeySchluessel();
		}

	    /// <summary>
	    /// Report form of the full list: each key gets its hook text and the names of all key boxes
	    /// assigned to it. All four stores report into the one shared handler.
	    /// </summary>
	    public static KeySchluesselPlusCollection ListeAllerSchluesselBericht()
	    {
			RemoveLastError();
			var ksdb = new MongoKeySchluessel();
			ksdb.ErrorFired += Daten_ErrorFired;
		    var hdb = new MongoKeyKastenHaken();
		    hdb.ErrorFired += Daten_ErrorFired;
			var zdb = new MongoKeyZuordnung();
			zdb.ErrorFired += Daten_ErrorFired;
			var kdb = new MongoKeySchluesselkasten();
			kdb.ErrorFired += Daten_ErrorFired;

			// A failed key lookup makes the whole report null.
			var keys = ksdb.AlleKeySchluessel();
			if (keys == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die Schlüsselliste ist null.");
				return null;
			}
			// Hooks of every box are loaded once and filtered per key in FindeSchluesselInKasten.
			var haken = hdb.AlleKeyKastenHaken();
			if (haken == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}
			var ergebnis = new KeySchluesselPlusCollection();
		    foreach (var key in keys)
		    {
			    var tmp = new KeySchluesselPlus(key);
				tmp.Hakendaten = FindeSchluesselInKasten(haken, key);
				// One assignment query runs per key, and a null result for any key discards the
				// whole report, not just that entry.
				var zu = zdb.SchluesselkastenEinesSchluessels(key);
				if (zu == null)
				{
					LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
					return null;
				}
			    var kaesten = kdb.LeseSchluesselkastenAusZuordnungen(zu);
			    // Box names are joined with a semicolon and a space: boxes A and B give "A; B",
			    // and a key in no box gets an empty string.
			    var ta = string.Empty;
			    foreach (var keySchluesselkasten in kaesten)
			    {
				    if (string.IsNullOrEmpty(ta))
				    {
					    ta = keySchluesselkasten.Bezeichnung;
				    }
				    else
				    {
						ta += "; " + keySchluesselkasten.Bezeichnung;
				    }
			    }
			    tmp.Schluesselkasten = ta;

			    ergebnis.Add(tmp);
		    }
			return ergebnis;
	    }

        /// <summary>
        /// Löscht den übergebenen Schlüssel aus der Datenbank
        /// </summary>
        /// <param name="schluessel"></param>
        /// <returns>Returns true, wenn der Schluessel erfolgreich gelöscht wurde, sonst false. </returns>
        public static bool LoescheSchluessel(string schluessel)
        {
            // Only null is rejected; an empty Id still goes on to the loan query.
            if (schluessel == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
                return false;
            }

            // The loan lookup must succeed and return an empty list before anything is deleted; a
            // key with any loan record returned is refused.
            var ent = DatenbankKeyEntleihe.AlleEntleihenEinerEntitaet(schluessel);
            if (ent == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Entleihe ist null.");
                return false;
            }

            if (ent.Count != 0)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist ausgeliehen.");
                return false;
            }

            // The error is reset only after the loan check, so the code tested below reflects the
            // delete call.
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            ksdb.LoescheKeySchluessel(schluessel);
            // The key record is removed before its assignments; if deleting the assignments fails,
            // false is returned while the key itself is already gone.
            if (LastError.FehlerCode != 0)
                return false;
            //Lösche alle Zuordnungen
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(schluessel))
                return false;
            return true;
        }

	    /// <summary>
	    /// Sets Ausleihbar to the value of sperren on the stored record and writes it back with
	    /// create set to false, then records a change entry through ErstelleHistorie.
	    /// </summary>
	    public static bool SchluesselSperrenFreigeben(KeyCompound schluessel, bool sperren)
	    {
			if (schluessel == null)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
				return false;
			}
			var schl = LeseSchluessel(schluessel.Id);
		    if (schl == null)
		    {
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der Schlüssel konnte nicht gefunden werden.");
				return false;
			}

			if (!schl.Validiere().IsValid)
			{
				LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist ungültig.");
				return false;
			}
		    // The deep copy must be taken before Ausleihbar changes, otherwise the history would
		    // receive two identical states.
		    var oldSchl = schl.DeepClone();

		    schl.Ausleihbar = sperren;

			RemoveLastError();
			var ksdb = new MongoKeySchluessel();
			ksdb.ErrorFired += Daten_ErrorFired;
			ksdb.SchreibeKeySchluessel(schl, false);

		    if (!DatenbankHistorieHelper.ErstelleHistorie(oldSchl, schl, KeyEintragstyp.EintragstypVeraenderung))
			    return false;
			
		    return true;
	    }

	    /// <summary>
	    /// Maps column 0 to column 1 of the first table as strings. ToDictionary throws on a
	    /// repeated key or a null key, so each old number may appear only once in the mapping file.
	    /// </summary>
	    internal static Dictionary<string, string> GetDict(DataSet dt)
	    {
		    return dt.Tables[0].AsEnumerable().ToDictionary<DataRow, string, string>(row => row.Field<string>(0),
			    row => row.Field<string>(1));
	    }

	    /// <summary>
	    /// Renumbers keys from an XML mapping of old to new numbers. A mapped key becomes the
	    /// mapped value, a hyphen and its Suffix: Nummer 10 mapped to 200 with Suffix 3 gives
	    /// 200-3. Unmapped keys are written back unchanged. The first failed read or write returns
	    /// false, and keys processed before it stay saved.
	    /// </summary>
	    public static bool ConvertGroupKeyToKeys(string xmlfile)
	    {
		    if (!System.IO.File.Exists(xmlfile))
			    return false;

		    var dd = new DataSet();
		    // DTDs are refused and no external resources are resolved; a file with a DTD makes the
		    // reader throw an XmlException instead of the method returning false.
		    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
		    using (var reader = XmlReader.Create(xmlfile, settings))
			    dd.ReadXml(reader);
		    var dict = GetDict(dd);
		    var schluesselList = ListeAllerSchluessel();
		    if (schluesselList == null)
			    return false;

		    foreach (var keyCompound in schluesselList)
		    {
			    // Each key is reloaded individually, so it passes LeseSchluessel's validation
			    // before being written back.
			    var keyschluessel = LeseSchluessel(keyCompound.Id);
			    if (keyschluessel == null)
				    return false;
			    string newNummer;
			    // A missing entry leaves newNummer null and the number unchanged; a null Nummer
			    // makes TryGetValue throw.
			    dict.TryGetValue(keyschluessel.Nummer, out newNummer);
			    if (newNummer != null)
				    keyschluessel.Nummer = newNummer + "-" + keyschluessel.Suffix;
			    if (!SchreibeSchluessel(keyschluessel,false))
				    return false;
		    }
		    return true;
	    }

		/// <summary>
		/// Schreibt einen Schluessel.
		/// </summary>
		public static bool SchreibeSchluessel(KeySchluessel schluessel, bool create)
        {
            if (schluessel == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
                return false;
            }
            if (!schluessel.Validiere().IsValid)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist ungültig.");
                return false;
            }

            // Validation runs before the error reset, so an invalid key returns false without
            // clearing an earlier error. Afterwards, success means the store reported no error
            // during the write.
            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            ksdb.SchreibeKeySchluessel(schluessel, create);
            return LastError.FehlerCode == 0;
        }

	    /// <summary>
	    /// The checked-collection methods below follow one pattern: a null check, an error reset,
	    /// and delegation to the key store, whose result is returned unchanged.
	    /// </summary>
	    public static KeySchluesselCheckedCollection ZuordnungenSchluesselEinerSchliessanlage(
	        KeySchliessanlage schliessanlage)
        {
            if (schliessanlage == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            return ksdb.ZuordnungenSchluesselEinerSchliessanlage(schliessanlage);
        }

	    public static KeySchluesselCheckedCollection ZuordnungenSchluesselEinesObjekts(
	        KeyObjekt objekt)
        {
            if (objekt == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            return ksdb.ZuordnungenSchluesselEinesObjekts(objekt);
        }

	    public static KeySchluesselCheckedCollection ZuordnungenSchluesselEinesSchluesselkastens(
		KeySchluesselkasten schluesselkasten)
        {
            if (schluesselkasten == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüsselkasten ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            return ksdb.ZuordnungenSchluesselEinesSchluesselkasten(schluesselkasten);
        }

	    /// <summary>
	    /// Cylinder variant of the checked query; a null result from the store reaches the caller
	    /// as is.
	    /// </summary>
	    public static KeySchluesselCheckedCollection ZuordnungenSchluesselEinesZylinders(
	        KeyZylinder zylinder)
        {
            if (zylinder == null)
            {
                LogMain.LogError(MethodInfo.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
                return null;
            }

            RemoveLastError();
            var ksdb = new MongoKeySchluessel();
            ksdb.ErrorFired += Daten_ErrorFired;
            return ksdb.ZuordnungenSchluesselEinesZylinders(zylinder);
        }
    }
}
