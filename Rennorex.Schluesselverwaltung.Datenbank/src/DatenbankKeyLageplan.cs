/*
 * Static access layer for Lageplan records. Each public method first resets the shared LastError,
 * creates a fresh MongoKeyLageplan or MongoKeyZuordnung store, attaches Daten_ErrorFired to its
 * ErrorFired event and forwards the call, so any error the store reports during that call ends up
 * in LastError. Collection reads hand back the store's result; a single read also validates the
 * record before returning it. Writes and deletes return true only while LastError.FehlerCode stays
 * 0. Plans for an Anlage are found through assignment records that DatenbankHelper combines before
 * the plans are read, and deleting a plan also removes its assignments through
 * DatenbankKeyZuordnung.
 */
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
	public static class DatenbankKeyLageplan
	{
		/// <summary>
		/// Shared error state for every method in this class; a FehlerCode of 0 means no error. It
		/// changes only through the store's ErrorFired event and the reset at the start of a store
		/// access, so an argument rejected before that reset leaves the previous call's value in
		/// place.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		/// <summary>
		/// Keeps a reference to the store's event argument object rather than a copy, so the next
		/// RemoveLastError clears the fields of that same object.
		/// </summary>
		private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			LastError = e;
		}

		/// <summary>
		/// Resets code and text in place on whatever object LastError currently refers to; no new
		/// object is created.
		/// </summary>
		private static void RemoveLastError()
		{
			LastError.FehlerCode = 0;
			LastError.FehlerText = string.Empty;
		}

		/// <summary>
		/// Returns the store's count unchanged; callers read LastError to learn whether the store
		/// reported an error while counting.
		/// </summary>
		public static long CountAllLageplan()
		{
			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;
			
			return dbLageplan.CountAllKeyLageplan();
		}

		public static void RemoveAll()
		{
			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;
			dbLageplan.RemoveAll();
		}

		/// <summary>
		/// Liest alle Lagepläne einer Anlage
		/// </summary>
		public static KeyLageplanCollection AlleLageplaeneEinerAnlage(KeyAnlage anlage)
		{
			// A null Anlage is logged and gives null without touching LastError.
			if (anlage == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");

				return null;
			}
			
			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			// Alle Zuordnungen der Liegenschaftsanlage (old)
			var dbZuordnung = new MongoKeyZuordnung();
			dbZuordnung.ErrorFired += Daten_ErrorFired;
			// First query: the assignments attached to the given Anlage; null from the store ends
			// the method with null.
			var alleZuordnungenOld = dbZuordnung.ObjekteEinerAnlage(anlage);
			if (alleZuordnungenOld == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");

				return null;
			}

			// Alle Zuordnungen vom Typ Lageplan (old)
			var zuordnungLageplanOld = dbZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.LageplanObjekt);
			// AlleZuordnungenEinesTyps takes no Anlage argument, so this list is not narrowed to
			// the Anlage; the two lists are brought together only in the helper call below.
			if (zuordnungLageplanOld == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");

				return null;
			}

			// Konvertierung
			var zuordnungLageplanNeu = DatenbankHelper.MigriereZuordnungen(zuordnungLageplanOld, alleZuordnungenOld, KeyMatrix.LageplanAnlage);
			// MigriereZuordnungen receives the LageplanObjekt assignments, the Anlage's
			// assignments and the target type LageplanAnlage; the plans are then read for the
			// assignments it returns, and that collection is handed back as is.
			return dbLageplan.LeseLageplanAusZuordnungen(zuordnungLageplanNeu);
		}

		/// <summary>
		/// Liest alle Lagepläne eines Objekts
		/// </summary>
		public static KeyLageplanCollection AlleLageplaeneEinesObjekts(KeyObjekt objekt)
		{
			if (objekt == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");

				return null;
			}

			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			var dbZuordnung = new MongoKeyZuordnung();
			dbZuordnung.ErrorFired += Daten_ErrorFired;
			// A single assignment query for the Objekt is enough here, with no conversion step as
			// in AlleLageplaeneEinerAnlage.
			var z = dbZuordnung.LageplaeneEinesObjekts(objekt);
			if (z == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");

				return null;
			}

			return dbLageplan.LeseLageplanAusZuordnungen(z);
		}

		/// <summary>
		/// Liest alle Lagepläne
		/// </summary>
		public static KeyLageplanCollection AlleLageplaeneMit(string suche)
		{
			// Only null is rejected; an empty search string is passed on to the store.
			if (suche == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");

				return null;
			}

			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			return dbLageplan.AlleLageplaeneMit(suche);
		}

		/// <summary>
		/// Liest den angeforderten Datensatz
		/// </summary>
		/// <param name="lageplan">Lageplantitel, nach dem gesucht werden soll</param>
		public static KeyLageplan LeseLageplan(string lageplan)
		{
			// Unlike the search and delete methods, this rejects an empty id as well as null.
			if (string.IsNullOrEmpty(lageplan))
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Lageplan ist null.");

				return null;
			}

			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			var r = dbLageplan.LeseKeyLageplan(lageplan);

			// When nothing is found, two entries are logged, the message and then the requested
			// id, and the method returns null.
			if (r == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Lageplan konnte nicht gefunden werden.");
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), lageplan);

				return null;
			}
			// A stored plan that fails its own validation also comes back as null, so the caller
			// sees the same result as for a missing plan and only the log tells them apart.
			if (!r.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Lageplan ist ungültig.");

				return null;
			}
			return r;
		}
		
		/// <summary>
		/// Liest alle Lagepläne
		/// </summary>
		public static KeyLageplanCollection ListeAllerLageplaene()
		{
			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			return dbLageplan.AlleKeyLageplaene();
		}

		/// <summary>
		/// Löscht den gewünschten Lageplan
		/// </summary>
		/// <param name="lageplan">ID des Lageplans</param>
		public static bool LoescheLageplan(string lageplan)
		{
			// Only null is rejected here; an empty id reaches the store.
			if (lageplan == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Lageplan ist null.");

				return false;
			}

			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			dbLageplan.LoescheKeyLageplan(lageplan);
			// Checked before the assignment cleanup: if the store reported an error on delete, the
			// plan's assignments are kept and false is returned.
			if (LastError.FehlerCode != 0)
			{
				return false;
			}

			// Removes the assignments stored for this plan id; a failure here also gives false,
			// even though the plan record has already been removed.
			if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(lageplan))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Schreibt den angegebenen Lageplan
		/// </summary>
		/// <param name="lageplan">zu schreibender Lageplan</param>
		/// <param name="create">Soll der Datensatz neu angelegt werden?</param>
		public static bool SchreibeLageplan(KeyLageplan lageplan, bool create)
		{
			if (lageplan == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Lageplan ist null.");

				return false;
			}
			// Validation runs before the reset and any store access, so an invalid plan is never
			// written and LastError keeps its previous value.
			if (!lageplan.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Lageplan ist ungültig.");

				return false;
			}

			RemoveLastError();

			var dbLageplan = new MongoKeyLageplan();
			dbLageplan.ErrorFired += Daten_ErrorFired;

			// Store failures show up in LastError and give false.
			dbLageplan.SchreibeKeyLageplan(lageplan, create);
			
			return LastError.FehlerCode == 0;
		}
	}
}
