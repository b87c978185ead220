/*
 * Static access to KeyLiegenschaft records, following the same pattern as the Lageplan classes.
 * Every public method resets the class's own LastError, creates a new MongoKeyLiegenschaft store,
 * attaches Daten_ErrorFired to its ErrorFired event and forwards the request. Single reads return
 * null for a missing or invalid record. Writes validate first and report success as
 * LastError.FehlerCode being 0, and deleting also removes the record's assignments through
 * DatenbankKeyZuordnung.
 */
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
	public static class DatenbankKeyLiegenschaft
	{
		/// <summary>
		/// Error state of this class only; 0 means the last store access reported no error.
		/// Arguments refused before the reset leave the previous value in place.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		/// <summary>
		/// Keeps a reference to the event argument rather than a copy, so RemoveLastError later
		/// clears that same object.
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
		/// Liest alle Liegenschaften
		/// </summary>
		public static KeyLiegenschaftCollection AlleLiegenschaftenMit(string suche)
		{
			// Only null is refused; an empty search string reaches the store.
			if (suche == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");

				return null;
			}

			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;

			return dbLiegenschaft.AlleLiegenschaftenMit(suche);
		}

		public static void RemoveAll()
		{
			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;
			dbLiegenschaft.RemoveAll();
		}

		/// <summary>
		/// Liest den angeforderten Datensatz
		/// </summary>
		/// <param name="liegenschaft">ID der Liegenschaft, nach der gesucht werden soll</param>
		public static KeyLiegenschaft LeseLiegenschaft(string liegenschaft)
		{
			// Null and empty ids are both refused here, unlike in LoescheLiegenschaft.
			if (string.IsNullOrEmpty(liegenschaft))
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");

				return null;
			}

			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;

			var r = dbLiegenschaft.LeseKeyLiegenschaft(liegenschaft);

			if (r == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Liegenschaft konnte nicht gefunden werden.");
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), liegenschaft);

				return null;
			}
			// A record that fails its own validation is returned as null, the same as a missing
			// one; only the log entries tell the two cases apart.
			if (!r.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist ungültig.");

				return null;
			}
			return r;
		}

		/// <summary>
		/// Liest alle Liegenschaften
		/// </summary>
		public static KeyLiegenschaftCollection ListeAllerLiegenschaften()
		{
			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;

			return dbLiegenschaft.AlleKeyLiegenschaften();
		}

		/// <summary>
		/// Löscht die gewünschte Liegenschaft
		/// </summary>
		/// <param name="liegenschaft">ID der Liegenschaft</param>
		public static bool LoescheLiegenschaft(string liegenschaft)
		{
			// Only null is refused; an empty id is passed on to the store.
			if (liegenschaft == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");

				return false;
			}

			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;

			dbLiegenschaft.LoescheKeyLiegenschaft(liegenschaft);
			// Stops before the assignment cleanup when the store reported a delete error, so the
			// assignments stay in place.
			if (LastError.FehlerCode != 0)
			{
				return false;
			}

			// Removes the assignments stored for this id; a failure here gives false even though
			// the Liegenschaft itself was already removed.
			if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(liegenschaft))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Schreibt die angegebene Liegenschaft
		/// </summary>
		/// <param name="liegenschaft">zu schreibende Liegenschaft</param>
		/// <param name="create">Soll der Datensatz neu angelegt werden?</param>
		public static bool SchreibeLiegenschaft(KeyLiegenschaft liegenschaft, bool create)
		{
			if (liegenschaft == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");

				return false;
			}
			// Validated before LastError is reset, so an invalid record is neither written nor
			// clears the previous error.
			if (!liegenschaft.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist ungültig.");

				return false;
			}

			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;

			// Errors from the write land in LastError and give false.
			dbLiegenschaft.SchreibeKeyLiegenschaft(liegenschaft, create);

			return LastError.FehlerCode == 0;
		}

		/// <summary>
		/// Returns the store's count unchanged; LastError shows whether the store reported an error
		/// while counting.
		/// </summary>
		public static long CountAllLiegenschaften()
		{
			RemoveLastError();

			var dbLiegenschaft = new MongoKeyLiegenschaft();
			dbLiegenschaft.ErrorFired += Daten_ErrorFired;

			return dbLiegenschaft.CountAllKeyLiegenschaft();
		}
	}
}
