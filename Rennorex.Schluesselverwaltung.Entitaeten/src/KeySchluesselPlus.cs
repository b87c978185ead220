/*
 * Wraps a KeySchluessel and exposes its fields read-only, with defaults of empty string, 0 or
 * false when no key is set. It adds box and hook texts of its own and turns everything into
 * template placeholders. BSON output is handed on to the wrapped key.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	
	
	public class KeySchluesselPlus : KeyCompound {
		/// <summary>
		/// Filled only without group features: Nummer and Suffix are joined by " - ", so "12" and
		/// "A" give "12 - A". With group features this returns null, and Schluesselgruppe carries
		/// the number instead.
		/// </summary>
		public string AnzeigeNummerSuffix {
			get {
				if ((KeyMainVorgaben.HasGroupFeatures == false)) {
					if ((this.Schluessel == null)) {
						return string.Empty;
					}
					return (this.Schluessel.Nummer + " - " + this.Schluessel.Suffix);
				}
				return null;
			}
		}
		
		public string Art {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Art;
			}
		}
		
		public bool Ausleihbar {
			get {
				if ((this.Schluessel == null)) {
					return false;
				}
				return this.Schluessel.Ausleihbar;
			}
		}
		
		public string Bemerkung {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Bemerkung;
			}
		}
		
		public int Bestand {
			get {
				if ((this.Schluessel == null)) {
					return 0;
				}
				return this.Schluessel.Bestand;
			}
		}
		
		public string Bezeichnung {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Bezeichnung;
			}
		}
		
		public int Leihfrist {
			get {
				if ((this.Schluessel == null)) {
					return 0;
				}
				return this.Schluessel.Leihfrist;
			}
		}
		
		public string Nummer {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Nummer;
			}
		}
		
		public string Barcode {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Barcode;
			}
		}
		
		public string Praegung {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Praegung;
			}
		}
		
		/// <summary>
		/// The counterpart of AnzeigeNummerSuffix: returns the key's Nummer only when
		/// KeyMainVorgaben.HasGroupFeatures is true, and null otherwise.
		/// </summary>
		public string Schluesselgruppe {
			get {
				if ((KeyMainVorgaben.HasGroupFeatures == true)) {
					if ((this.Schluessel == null)) {
						return string.Empty;
					}
					return this.Schluessel.Nummer;
				}
				return null;
			}
		}
		
		public string Suffix {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Suffix;
			}
		}
		
		public string Haken {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Haken;
			}
		}
		
		public string SyncId {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.SyncId;
			}
		}
		
		public string Typ {
			get {
				if ((this.Schluessel == null)) {
					return string.Empty;
				}
				return this.Schluessel.Typ;
			}
		}
		
		/// <summary>
		/// Within this class, Hakendaten and Schluesselkasten only feed the tmplHakenDaten and
		/// tmplSchluesselkasten placeholders; they start empty.
		/// </summary>
		public string Hakendaten {
			get;
			set;
		}
		
		public string Schluesselkasten {
			get;
			set;
		}
		
		/// <summary>
		/// This stays settable after construction, and every wrapper property reads it on each
		/// access, so replacing it changes their values at once.
		/// </summary>
		public KeySchluessel Schluessel {
			get;
			set;
		}
		
		/// <summary>
		/// A null key is accepted, and the wrapper then reports its defaults.
		/// </summary>
		public KeySchluesselPlus(KeySchluessel key) {
			this.Schluessel = key;
			this.Hakendaten = string.Empty;
			this.Schluesselkasten = string.Empty;
		}
		
		/// <summary>
		/// Always yields all fifteen keys. Numbers are formatted with the current culture, and
		/// Ausleihbar becomes "Ja" or "Nein". A null Schluesselgruppe turns into an empty string
		/// here, while Typ, Haken, Hakendaten and Schluesselkasten go in as returned, null
		/// included.
		/// </summary>
		public virtual System.Collections.Generic.Dictionary<string, string> ToDictionary() {
			return new System.Collections.Generic.Dictionary<string, string> {
							{
								"tmplSchluesselBestand",
								this.Bestand.ToString(System.Globalization.CultureInfo.CurrentCulture)},
							{
								"tmplSchluesselArt",
								(this.Art ?? string.Empty)},
							{
								"tmplSchluesselAusleihbar",
								(this.Ausleihbar ? "Ja" : "Nein")},
							{
								"tmplSchluesselBemerkung",
								(this.Bemerkung ?? string.Empty)},
							{
								"tmplSchluesselBezeichnung",
								(this.Bezeichnung ?? string.Empty)},
							{
								"tmplSchluesselLeihfrist",
								this.Leihfrist.ToString(System.Globalization.CultureInfo.CurrentCulture)},
							{
								"tmplSchluesselPraegung",
								(this.Praegung ?? string.Empty)},
							{
								"tmplSchluesselNummer",
								(this.Nummer ?? string.Empty)},
							{
								"tmplSchluesselSchluesselgruppe",
								(this.Schluesselgruppe ?? string.Empty)},
							{
								"tmplSchluesselSuffix",
								(this.Suffix ?? string.Empty)},
							{
								"tmplSchluesselTyp",
								this.Typ},
							{
								"tmplSchluesselHaken",
								this.Haken},
							{
								"tmplHakenDaten",
								this.Hakendaten},
							{
								"tmplSchluesselkasten",
								this.Schluesselkasten},
							{
								"tmplSchluesselBarcode",
								(this.Barcode ?? string.Empty)}};
		}
		
		/// <summary>
		/// Unlike the properties, this needs a non-null Schluessel.
		/// </summary>
		public MongoDB.Bson.BsonDocument ToBson() {
			return this.Schluessel.ToBson();
		}
	}
}
