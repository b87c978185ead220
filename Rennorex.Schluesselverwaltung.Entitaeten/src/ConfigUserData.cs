/*
 * Holds five on/off user settings read from configuration; the constructor turns every option on
 * except UseInternalViewer, so an instance that is never filled from stored settings keeps those
 * values.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	
	
	/// <summary>
	/// Klasse zum einlesen der Konfigurationsdaten
	/// </summary>
	public class ConfigUserData {
		public bool StartExcel {
			get;
			set;
		}
		
		public bool StartWord {
			get;
			set;
		}
		
		public bool UseInternalViewer {
			get;
			set;
		}
		
		public bool ConvertXlsToPdf {
			get;
			set;
		}
		
		public bool ConvertDocToPdf {
			get;
			set;
		}
		
		public ConfigUserData() {
			this.StartExcel = true;
			this.StartWord = true;
			this.UseInternalViewer = false;
			this.ConvertXlsToPdf = true;
			this.ConvertDocToPdf = true;
		}
	}
}
