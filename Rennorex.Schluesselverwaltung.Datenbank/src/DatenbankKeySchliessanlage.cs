using System;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
	public static class DatenbankKeySchliessanlage
	{
		/// <summary>
		/// Shared static state: concurrent calls from several threads overwrite each other's error.
		/// A FehlerCode of 0 with empty text means no error was recorded since the last reset.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

		/// <summary>
		/// Bei auftretenden Fehlern den Fehler als letzten Fehler merken
		/// </summary>
		/// <remarks>
		/// Jede Funktion muss vor Ausfuehrung RemoveLastError() aufrufen um vorhandene Fehler zurueckzusetzen
		/// </remarks>
		static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			// Handlers are attached to short-lived Mongo objects and never detached, so only the
			// most recent error raised during the current call survives here; earlier errors in
			// the same call are overwritten.
			LastError = e;
		}

		/// <summary>
		/// Letzte Fehlermeldung loeschen
		/// </summary>
		static void RemoveLastError()
		{
			// Mutates the shared LastError instance instead of replacing it, so a reference a
			// caller kept from an earlier call is reset to code 0 as well.
			LastError.FehlerCode = 0;
			LastError.FehlerText = string.Empty;
		}

		public static long CountAllSchliessanlage()
		{
			RemoveLastError();

			// Every public method creates a fresh Mongo object and subscribes before the call, so
			// errors raised by that call land in LastError.
			var schliessanlage = new MongoKeySchliessanlage();
			schliessanlage.ErrorFired += Daten_ErrorFired;

			// No input to check, so the error reset comes first; a failed count is reported only
			// through LastError and the value returned by the Mongo layer.
			return schliessanlage.CountAllKeySchliessanlage();
		}

		/// <summary>
		/// Alle Daten aus der Datenbank entfernen
		/// </summary>
		public static void RemoveAll()
		{
			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var schliessanlage = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			schliessanlage.ErrorFired += Daten_ErrorFired;

			// Daten entfernen
			schliessanlage.RemoveAll();
		}

		/// <summary>
		/// Alle Zuordnungen einer Schliessanlage suchen
		/// </summary>
		public static KeyZuordnungCollection ZuordnungenEinerSchliessanlage(KeySchliessanlage anlage)
		{
			// Eingaben kontrollieren
			if (anlage is null)
			{
				// Null input returns before RemoveLastError, so LastError keeps whatever error the
				// previous call left behind.
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			var zuordnung = new MongoKeyZuordnung();
			zuordnung.ErrorFired += Daten_ErrorFired;

			return zuordnung.ZuordnungenEinerSchliessanlage(anlage);
		}

		/// <summary>
		/// Eine Liste aller Schliessanlagen mit den Angaben der Mechatronik ermitteln und in eine Collection schreiben
		/// </summary>
		/// <param name="anlage">Anlage in der Mechatronik im Modul Schluessel</param>
		public static KeySchliessanlageCollection AlleSchliessanlagenEinerAnlage(KeyAnlage anlage)
		{
			// Eingaben kontrollieren
			if (anlage is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			var schliessanlage = new MongoKeySchliessanlage();
			schliessanlage.ErrorFired += Daten_ErrorFired;
			var z = new MongoKeyZuordnung();
			z.ErrorFired += Daten_ErrorFired;

			// First set: assignments of the given site. Second set: all assignments of type
			// SchliessanlageObjekt. Both must be present before they are combined.
			var zuordnungenAnlage = z.ObjekteEinerAnlage(anlage);

			// A null result ends the lookup with null; an empty collection continues and yields
			// whatever the combination of the two sets produces.
			if (zuordnungenAnlage is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}

			var zuordnungenTyp = z.AlleZuordnungenEinesTyps(KeyMatrix.SchliessanlageObjekt);
			if (zuordnungenTyp is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}

			// Combines the assignments of type SchliessanlageObjekt with those of the site, matched over
			// the object, so only locking systems linked to this site are read.
			var zuordnungen = DatenbankHelper.MigriereZuordnungen(zuordnungenTyp, zuordnungenAnlage, KeyMatrix.SchliessanlageAnlage);
			return schliessanlage.LeseSchliessanlagenAusZuordnungen(zuordnungen);
		}

		/// <summary>
		/// Eine Liste aller Schliessanlagen zu einem Objekt ermitteln und in eine Collection schreiben
		/// </summary>
		public static KeySchliessanlageCollection AlleSchliessanlagenEinesObjekts(KeyObjekt objekt)
		{
			// Eingaben kontrollieren
			if (objekt is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			var schliessanlage = new MongoKeySchliessanlage();
			schliessanlage.ErrorFired += Daten_ErrorFired;
			var zuordnung = new MongoKeyZuordnung();
			zuordnung.ErrorFired += Daten_ErrorFired;

			// Unlike the site lookup, this takes the object's assignments directly without
			// combining them with a type filter.
			var zuordnungenAnderen = zuordnung.SchliessanlagenEinesObjekts(objekt);
			if (zuordnungenAnderen is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
				return null;
			}

			return schliessanlage.LeseSchliessanlagenAusZuordnungen(zuordnungenAnderen);
		}

		/// <summary>
		/// Liste der Schliessanlagen, die den Suchtext enthalten 
		/// </summary>
		/// <param name="suche">Suchtext</param>
		public static KeySchliessanlageCollection AlleSchliessanlagenMit(string suche)
		{
			// Eingaben kontrollieren
			if (suche is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var schliessanlage = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			schliessanlage.ErrorFired += Daten_ErrorFired;

			return schliessanlage.AlleSchliessanlagenMit(suche);
		}

		/// <summary>
		/// Liste der Schliessanlagen, die der syncid entsprechen 
		/// </summary>
		/// <param name="suche">Suchtext</param>
		public static KeySchliessanlageCollection SchliessanlageMitSyncid(string suche)
		{
			// Eingaben kontrollieren
			if (suche is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var schliessanlage = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			schliessanlage.ErrorFired += Daten_ErrorFired;

			return schliessanlage.SchliessanlageMitSyncid(suche);
		}

		/// <summary>
		/// Eine einzelne Schliessanlagen aus der Datenbank lesen
		/// </summary>
		/// <param name="schliessanlage">Schliessanlage, die gesucht wird</param>
		/// <returns>Klasse Schliessanlage oder null</returns>
		public static KeySchliessanlage LeseSchliessanlage(string schliessanlage)
		{
			// Eingaben kontrollieren
			if (string.IsNullOrEmpty(schliessanlage))
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			var daten = new MongoKeySchliessanlage();
			daten.ErrorFired += Daten_ErrorFired;

			// Schliessanlage aus der Datenbank lesen
			var schliessanlageEintrag = daten.LeseKeySchliessanlage(schliessanlage);

			if (schliessanlageEintrag is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Schliessanlage konnte nicht gefunden werden.");
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), schliessanlage);
				return null;
			}

			// An entry that exists but fails validation is treated like a missing one and returns
			// null, so null alone does not tell "not found" apart from "invalid".
			if (!schliessanlageEintrag.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist ungültig.");
				return null;
			}

			return schliessanlageEintrag;
		}

		/// <summary>
		/// Ermittelt alle Schliessanlagen aus der Datenbank
		/// </summary>
		/// <returns>Liste aller Schliessanlagen</returns>
		public static KeySchliessanlageCollection ListeAllerSchliessanlagen()
		{
			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var schliessanlage = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			schliessanlage.ErrorFired += Daten_ErrorFired;

			return schliessanlage.AlleKeySchliessanlagen();
		}

		/// <summary>
		/// Loescht eine Schliessanlage aus der Datenbank
		/// </summary>
		/// <param name="schliessanlage">String Schliessanlage</param>
		/// <returns>true=Datenbankeintrag geloescht, false=nicht geloescht</returns>
		public static bool LoescheSchliessanlage(string schliessanlage)
		{
			// Eingaben kontrollieren
			if (schliessanlage is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
				return false;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var daten = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			daten.ErrorFired += Daten_ErrorFired;

			// Schliessanlage aus der Datenbank loeschen
			daten.LoescheKeySchliessanlage(schliessanlage);
			if (LastError.FehlerCode != 0)
			{
				return false;
			}

			// Zuordnungen der Schliessanlage loeschen
			if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(schliessanlage))
			{
				return false;
			}

			// A failed delete of the record itself yields false and leaves its assignments in
			// place; LastError holds the reported error.
			return true;
		}

		/// <summary>
		/// Schreibt einen Datensatz in die Schliessanlage Datenbank.
		/// </summary>
		/// <param name="schliessanlage">der zu schreibende Schliessanlage</param>
		/// <param name="create">Neue Schliessanlagen duerfen noch keine ID haben</param>
		/// <returns>true=Datensatz geschrieben, false=Fehler beim schreiben</returns>
		public static bool SchreibeSchliessanlage(KeySchliessanlage schliessanlage, bool create)
		{
			// Eingaben kontrollieren
			if (schliessanlage is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
				return false;
			}

			// Validation runs before RemoveLastError, so a rejected record returns false while
			// LastError still holds the error of the previous call.
			if (!schliessanlage.Validiere().IsValid)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist ungültig.");
				return false;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var daten = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			daten.ErrorFired += Daten_ErrorFired;

			// Schliessanlage in Datenbank schreiben
			daten.SchreibeKeySchliessanlage(schliessanlage, create);
			if (LastError.FehlerCode != 0)
			{
				return false;
			}

			// Returns true once the write has completed without a reported error; a database
			// failure yields false and is described in LastError.
			return true;
		}

		/// <summary>
		/// Eine Liste aller Schliessanlagen ermitteln, denen ein Objekt zugeordnet ist
		/// </summary>
		public static KeySchliessanlageCheckedCollection ZuordnungenSchliessanlagenEinesObjekts(KeyObjekt objekt)
		{
			// Eingaben kontrollieren
			if (objekt is null)
			{
				LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
				return null;
			}

			// Vorhandene Fehler zuruecksetzen
			RemoveLastError();

			// Neues Mongo Daten Objekt anlegen
			var schliessanlage = new MongoKeySchliessanlage();

			// Event Handler fuer Fehlerbehandlung zuweisen
			schliessanlage.ErrorFired += Daten_ErrorFired;

			// Returns a checked collection built by the Mongo layer from the object, instead of a
			// plain list as AlleSchliessanlagenEinesObjekts does.
			return schliessanlage.ZuordnungenSchliessanlagenEinesObjekts(objekt);
		}
	}
}
