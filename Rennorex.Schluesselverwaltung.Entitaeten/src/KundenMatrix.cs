namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using Rennorex.Vertragsverwaltung.Kunde;
	
	
	/// <summary>
	/// Special Klasse um einige Kundenspezifische Anpassungen zu machen. Das ist
	/// zwar nicht schön, lässt sich aber nicht auf andere Weise lösen.
	/// </summary>
	public class KundenMatrix {
		private bool myHakenVerwaltung;
		
		private LeaseKunde myKunde;
		
		public bool HakenVerwaltungAlt {
			get {
				return this.myHakenVerwaltung;
			}
		}
		
		public string CurrentCustomer {
			get {
				return this.myKunde.Kunde;
			}
		}
		
		/// <summary>
		/// HakenVerwaltungAlt is true only when the customer's FeatureId equals this exact string;
		/// the comparison is ordinal and case-sensitive.
		/// </summary>
		public KundenMatrix() {
			this.myKunde = new LeaseKunde();
			if ((this.myKunde.FeatureId == "{48FF4B5D-098A-4143-8F3A-90C9B93A735A}")) {
				this.myHakenVerwaltung = true;
			}
		}
	}
}
