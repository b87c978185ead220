/*
 * Groups a key with the counters Total, Ausgegeben, Verloren, Defekt and Anlage and a creation
 * time Angelegt. Only the key is set by the constructor, so the counters start at 0 and Angelegt
 * at DateTime.MinValue. Nothing here checks that the counters add up to Total.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	
	
	/// <summary>
	/// Klasse die alle Elemente enthält um eine grosse Anzahl von
	/// Schlüsseln zu Managen.
	/// </summary>
	public class KeySchluesselBigKey {
		private int myVerloren;
		
		private int myTotal;
		
		private int myAusgegeben;
		
		private int myDefekt;
		
		private int myAnlage;
		
		private KeySchluessel mySchluessel;
		
		private System.DateTime myAngelegt;
		
		/// <summary>
		/// The key is stored as given, including null.
		/// </summary>
		public KeySchluesselBigKey(KeySchluessel schluessel) {
			this.Schluessel = schluessel;
		}
		
		public int Verloren {
			get {
				return this.myVerloren;
			}
			set {
				this.myVerloren = value;
			}
		}
		
		public int Total {
			get {
				return this.myTotal;
			}
			set {
				this.myTotal = value;
			}
		}
		
		public int Ausgegeben {
			get {
				return this.myAusgegeben;
			}
			set {
				this.myAusgegeben = value;
			}
		}
		
		public int Defekt {
			get {
				return this.myDefekt;
			}
			set {
				this.myDefekt = value;
			}
		}
		
		public int Anlage {
			get {
				return this.myAnlage;
			}
			set {
				this.myAnlage = value;
			}
		}
		
		public KeySchluessel Schluessel {
			get {
				return this.mySchluessel;
			}
			set {
				this.mySchluessel = value;
			}
		}
		
		public System.DateTime Angelegt {
			get {
				return this.myAngelegt;
			}
			set {
				this.myAngelegt = value;
			}
		}
	}
}
