namespace Rennorex.Schluesselverwaltung.Entitaeten {
	/// <summary>
	/// Extension Klasse für eine erweiterte Anlage.
	/// </summary>
	internal class KeyAnlageExtended : KeyCompoundExtended {
		public KeyAnlageExtended() {
		}
		
		/// <summary>
		/// Anlage starts null until a caller assigns it.
		/// </summary>
		public KeyAnlage Anlage {
			get;
			set;
		}
	}
}
