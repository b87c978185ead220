/*
 * Static access to KeyLageplanElement records, following the same pattern as the other Datenbank
 * classes. Each call resets this class's own LastError, opens a new MongoKeyLageplanElement store
 * with Daten_ErrorFired attached, and forwards the request. Single reads validate the record
 * before returning it, and element lists can be read either per plan or by search text.
 * SchreibeElementeListe writes a whole collection for one plan in a single store call, and
 * deleting an element also removes its assignments through DatenbankKeyZuordnung.
 */
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
	public static class DatenbankKeyLageplanElement
	{
		/// <summary>
		/// Separate from the LastError fields of the other Datenbank classes; errors from element
		/// stores land only here. A code of 0 means no error.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			LastError = e;
		}

		/// <summary>
		/// Clears the fields in place on the current LastError object, which after an error is the
		/// store's own event argument.
		/// </summary>
		private static void RemoveLastError()
		{
			LastError.FehlerCode = 0;
			LastError.FehlerText = string.Empty;
		}

		/// <summary>
		/// Liest alle LageplanElemente
		/// </summary>
		public static KeyLageplanElementCollection AlleLageplanElementeMit(string suche)
		{
			// Only null is refused; an empty search string reaches the store.
			if (suche == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");

				return null;
			}

			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			return dbLageplanElement.AlleLageplanElementenMit(suche);
		}

		public static void RemoveAll()
		{
			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;
			dbLageplanElement.RemoveAll();
		}

		/// <summary>
		/// No argument check and no log entry here: a null or empty plan id goes straight to the
		/// store query.
		/// </summary>
		public static KeyLageplanElementCollection LageplanElementeEinesLageplans(string lageplan)
		{
			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			return dbLageplanElement.AlleLageplanElementeEinesLageplans(lageplan);
		}

		/// <summary>
		/// Liest den angeforderten Datensatz
		/// </summary>
		/// <param name="lageplanElement">LageplanElementtitel, nach dem gesucht werden soll</param>
		public static KeyLageplanElement LeseLageplanElement(string lageplanElement)
		{
			// Null and empty ids are both rejected.
			if (string.IsNullOrEmpty(lageplanElement))
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene LageplanElement ist null.");

				return null;
			}

			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			var r = dbLageplanElement.LeseKeyLageplanElement(lageplanElement);

			if (r == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das LageplanElement konnte nicht gefunden werden.");
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), lageplanElement);

				return null;
			}
			// An element that fails its own validation gives null just like a missing one; only
			// the log distinguishes the two.
			if (!r.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene LageplanElement ist ungültig.");

				return null;
			}
			return r;
		}

		/// <summary>
		/// Liest alle LageplanElemente
		/// </summary>
		public static KeyLageplanElementCollection ListeAllerLageplanElemente()
		{
			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			return dbLageplanElement.AlleKeyLageplanElemente();
		}

		/// <summary>
		/// Löscht das gewünschte LageplanElement
		/// </summary>
		/// <param name="lageplanElement">ID des LageplanElements</param>
		public static bool LoescheLageplanElement(string lageplanElement)
		{
			// Only null is refused; an empty id reaches the store.
			if (lageplanElement == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene LageplanElement ist null.");

				return false;
			}

			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			// LastError is not checked after this delete. The return value comes from the
			// assignment removal alone, while any store error remains readable in LastError.
			dbLageplanElement.LoescheKeyLageplanElement(lageplanElement);

			if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(lageplanElement))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Neither coll nor lageplan is checked for null before the store receives them; the result
		/// depends only on whether the store reported an error during the write.
		/// </summary>
		public static bool SchreibeElementeListe(KeyLageplanElementCollection coll, string lageplan)
		{
			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			// Any failure comes back through LastError and gives false.
			dbLageplanElement.SchreibeElementeListe(coll, lageplan);
			return LastError.FehlerCode == 0;
		}

		/// <summary>
		/// Schreibt den angegebenen LageplanElement
		/// </summary>
		/// <param name="lageplanElement">zu schreibender LageplanElement</param>
		/// <param name="create">Soll der Datensatz neu angelegt werden?</param>
		public static bool SchreibeLageplanElement(KeyLageplanElement lageplanElement, bool create)
		{
			if (lageplanElement == null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene LageplanElement ist null.");

				return false;
			}
			// Validation comes before the reset and the store call, so an invalid element is never
			// written and LastError is left unchanged.
			if (!lageplanElement.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene LageplanElement ist ungültig.");

				return false;
			}

			RemoveLastError();

			var dbLageplanElement = new MongoKeyLageplanElement();
			dbLageplanElement.ErrorFired += Daten_ErrorFired;

			dbLageplanElement.SchreibeKeyLageplanElement(lageplanElement, create);

			return LastError.FehlerCode == 0;
		}
	}
}
