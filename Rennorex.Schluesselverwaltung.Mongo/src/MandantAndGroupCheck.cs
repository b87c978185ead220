using System;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	/// <summary>
	/// in der Database-Klasse werden alle Datenbankzugriffe diese Klasse aufgerufen, um Berechtigungen zum Zugriff zu kontrollieren.
	/// Hier schlägt das DatenBank- und Berechtigungs-Konzept versagt der Datenbank
	/// der aktuelle Datensatz wurde vom Filter ausgefiltert und kann nicht weiter verwendet werden, wenn:
	/// er nicht zum Mandanten des aktuellen Users gehört
	/// er nicht zum Benutzer gehört und er auch nicht ein vorhandes Gruppenfeld beinhaltet
	/// </summary>
	public static class MandantAndGroupCheck
	{
		#region Public Functions
		public static Boolean Check( KeyCompound comp )
		{
			if ( comp == null )
			{
				return false;
			}

			if ( RecordBelongsToMandant( comp.MandantId ) == false )
			{
				return false;
			}
			if ( UserIsCreator( comp.Creator ) == true )
			{
				return true;
			}

			if ( RecordBelongsToGroup( comp.GroupId ) )
			{
				return true;
			}

			return false;
		}



		public static Boolean CheckMandant( KeyCompound comp )
		{
			if ( comp == null )
			{
				return false;
			}

			if ( RecordBelongsToMandant( comp.MandantId ) == true )
			{
				return true;
			}

			return false;
		}

		#endregion Public Functions

		#region Internal Functions
		private static bool RecordBelongsToMandant( String id )
		{
			String MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

			if ( String.IsNullOrEmpty( MandantId ) )
			{
				return false;
			}

			if ( String.IsNullOrEmpty( id ) )
			{
				return false;
			}

			if ( MandantId == id )
			{
				return true;
			}
			else
			{
				return false;
			}
		}



		private static bool RecordBelongsToGroup( String id )
		{
			if ( String.IsNullOrEmpty( id ) )
			{
				return false;
			}

			if ( id == "4711d46e-524d-49d8-84dc-7a8fec182d9b" )
			{
				return true;
			}

			return false;
		}



		private static bool UserIsCreator( String id )
		{
			String UserId = BaseSingle.GetCurrentUser.CurrentUser.UserId;

			if ( String.IsNullOrEmpty( UserId ) )
			{
				return false;
			}

			if ( String.IsNullOrEmpty( id ) )
			{
				return false;
			}

			if ( UserId == id )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion Internal Functions
	}
}
