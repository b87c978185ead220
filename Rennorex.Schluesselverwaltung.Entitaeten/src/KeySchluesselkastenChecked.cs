namespace Rennorex.Schluesselverwaltung.Entitaeten {

	/// <summary>
	/// Und hier noch die Checked-Klasse der Schluesselkaesten
	/// </summary>
	public class KeySchluesselkastenChecked : KeySchluesselkasten {
		/// <summary>
		/// Only adds a selection flag, for example for check lists; it defaults to false.
		/// </summary>
		private bool myIsChecked;

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public KeySchluesselkastenChecked() {
		}

		/// <summary>
		/// Setzt oder liefert den aktuellen Wert von IsChecked
		/// </summary>
		public bool IsChecked {
			get => myIsChecked;
			set => myIsChecked = value;
		}
	}
}
