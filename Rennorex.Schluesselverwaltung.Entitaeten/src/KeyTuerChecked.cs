namespace Rennorex.Schluesselverwaltung.Entitaeten {

	/// <summary>
	/// Und hier noch die Checked-Klasse der Tueren
	/// </summary>
	public class KeyTuerChecked : KeyTuer {
		/// <summary>
		/// Only adds a selection flag to the door; it defaults to false.
		/// </summary>
		private bool myIsChecked;

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public KeyTuerChecked() {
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
