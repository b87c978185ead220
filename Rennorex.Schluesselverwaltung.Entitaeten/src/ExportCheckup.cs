namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	
	
	/// <summary>
	/// Klasse dient der Prüfung von Export und Import. Nach dem Import kann mit Hilfe dieser Verglichen werden ob evtl. Daten nicht übernommen worden sind. Dies ist eine der ersten erweiterten Möglichkeiten für das Export und Importgeschehen.
	/// </summary>
	[System.SerializableAttribute()]
	public class ExportCheckup {
		/// <summary>
		/// Holds only the counts, all starting at 0, and compares nothing itself. Being
		/// Serializable, it can be copied with DeepClone, which uses BinaryFormatter.
		/// </summary>
		public int AnzahlAnlagen {
			get;
			set;
		}
		
		public int AnzahlBarcodes {
			get;
			set;
		}
		
		public int AnzahlEntleihen {
			get;
			set;
		}
		
		public int AnzahlHistorien {
			get;
			set;
		}
		
		public int AnzahlLageplaene {
			get;
			set;
		}
		
		public int AnzahlLageplanElemente {
			get;
			set;
		}
		
		public int AnzahlLiegenschaften {
			get;
			set;
		}
		
		public int AnzahlObjekte {
			get;
			set;
		}
		
		public int AnzahlPersonen {
			get;
			set;
		}
		
		public int AnzahlRueckgaben {
			get;
			set;
		}
		
		public int AnzahlSchliessanlagen {
			get;
			set;
		}
		
		public int AnzahlSchluessel {
			get;
			set;
		}
		
		public int AnzahlSchluesselgruppen {
			get;
			set;
		}
		
		public int AnzahlSchluesselkasten {
			get;
			set;
		}
		
		public int AnzahlTueren {
			get;
			set;
		}
		
		public int AnzahlZuordnungen {
			get;
			set;
		}
		
		public int AnzahlZylinder {
			get;
			set;
		}
		
		public ExportCheckup() {
		}
	}
}
