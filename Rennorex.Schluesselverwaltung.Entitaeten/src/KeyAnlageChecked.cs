namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using YamlDotNet.Serialization;
	
	
	/// <summary>
	/// Klasse zur Beschreibung der für eine Liegenschaft vorhandenen
	/// Anlagen.
	/// </summary>
	public class KeyAnlageChecked : KeyAnlage {
		/// <summary>
		/// Selection flag only; it is not part of ToDictionary, ToBson or Vergleiche.
		/// </summary>
		private bool myIsChecked;

		public KeyAnlageChecked() {
		}

		public bool IsChecked {
			get {
				return this.myIsChecked;
			}
			set {
				this.myIsChecked = value;
			}
		}
	}
}
