/*
 * Event data for reporting an error, mainly from import: a resource key, optional module and
 * function names, a text and a number.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	
	
	/// <summary>
	/// Standard EventArguments Erweiterung um die auftretenden Fehler (Importfehler) zu behandeln.
	/// </summary>
	public class FehlerEventArgs : System.EventArgs {
		/// <summary>
		/// Each constructor sets the strings it does not receive to empty rather than null;
		/// Fehlertext always starts empty, and FehlerNummer stays 0 until it is set.
		/// </summary>
		public FehlerEventArgs(string resource) {
			this.FehlerResource = resource;
			this.Fehlertext = "";
			this.Fehlermodul = "";
			this.FehlerFunktion = "";
		}
		
		public FehlerEventArgs(string resource, string modul) {
			this.FehlerResource = resource;
			this.Fehlermodul = modul;
			this.Fehlertext = "";
			this.FehlerFunktion = "";
		}
		
		public FehlerEventArgs(string resource, string modul, string funktion) {
			this.FehlerResource = resource;
			this.Fehlermodul = modul;
			this.Fehlertext = "";
			this.FehlerFunktion = funktion;
		}
		
		public string Fehlertext {
			get;
			set;
		}
		
		public string FehlerResource {
			get;
			set;
		}
		
		public string FehlerFunktion {
			get;
			set;
		}
		
		public int FehlerNummer {
			get;
			set;
		}
		
		public string Fehlermodul {
			get;
			set;
		}
	}
}
