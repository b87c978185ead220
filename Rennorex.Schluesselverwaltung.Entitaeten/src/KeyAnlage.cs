/*
 * Describes an Anlage derived from KeyCompound, holding an address plus a description, a short
 * name, a remark and a sync id. Besides validation through KeyAnlageValidator, it flattens itself
 * into template placeholders and into a BSON document with prefixed address fields. It also
 * compares itself with another instance to produce history entries. The address takes part in each
 * of these steps, so it must not be null.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	using Liste;
	
	
	/// <summary>
	/// Klasse die zur Beschreibung einer Anlage im Sinne einer Liegenschaft dient.
	/// </summary>
	[System.SerializableAttribute()]
	public class KeyAnlage : KeyCompound {
		private KeyAdresse myKeyAdresse;

		private string myBemerkung;

		private string myBezeichnung;

		private string myKurzbezeichnung;

		/// <summary>
		/// This field is not set in the constructor and so starts as null, unlike the other texts.
		/// </summary>
		private string mySyncId;

		/// <summary>
		/// These keys are passed to PropertyHelper.ErzeugeHistorie along with each field
		/// comparison.
		/// </summary>
		private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";

		private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";

		private const string HistorieFeldKurzbezeichnung = "HistorieFeldKurzbezeichnung";

		private const string HistorieFeldSyncId = "HistorieFeldSyncId";

		/// <summary>
		/// Sets fixed MandantId and GroupId values and Version 1, all inherited from KeyCompound;
		/// the address starts as a new KeyAdresse.
		/// </summary>
		public KeyAnlage() {
			this.myKeyAdresse = new KeyAdresse();
			this.myBemerkung = string.Empty;
			this.myBezeichnung = string.Empty;
			this.myKurzbezeichnung = string.Empty;
			this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
			this.Version = 1;
			this.GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
		}

		public KeyAdresse Adresse {
			get {
				return this.myKeyAdresse;
			}
			set {
				this.myKeyAdresse = value;
			}
		}

		public string Bemerkung {
			get {
				return this.myBemerkung;
			}
			set {
				this.myBemerkung = value;
			}
		}

		public string Bezeichnung {
			get {
				return this.myBezeichnung;
			}
			set {
				this.myBezeichnung = value;
			}
		}

		public string Kurzbezeichnung {
			get {
				return this.myKurzbezeichnung;
			}
			set {
				this.myKurzbezeichnung = value;
			}
		}

		public string SyncId {
			get {
				return this.mySyncId;
			}
			set {
				this.mySyncId = value;
			}
		}

		/// <summary>
		/// Works on this instance itself, because a is only another reference to it. Each text goes
		/// through KonvertEmptyString and the address through its own CheckForEmpty, then the same
		/// object is returned.
		/// </summary>
		public KeyAnlage CheckForEmpty() {
			KeyAnlage a = this;
			a.Adresse = this.Adresse.CheckForEmpty();
			a.Bemerkung = KonvertEmptyString(this.myBemerkung);
			a.Bezeichnung = KonvertEmptyString(this.myBezeichnung);
			a.Kurzbezeichnung = KonvertEmptyString(this.myKurzbezeichnung);
			a.SyncId = KonvertEmptyString(this.mySyncId);
			return this;
		}

		public bool IsValid() {
			return this.Validiere().IsValid;
		}

		/// <summary>
		/// Builds a new validator on every call; IsValid only reports the result.
		/// </summary>
		public override FluentValidation.Results.ValidationResult Validiere() {
			Rennorex.Schluesselverwaltung.Entitaeten.Validation.KeyAnlageValidator validator = new Rennorex.Schluesselverwaltung.Entitaeten.Validation.KeyAnlageValidator();
			return validator.Validate(this);
		}

		/// <summary>
		/// The Anlage's own placeholders come first, so if the address dictionary uses the same
		/// key, the Anlage value wins; null texts become empty strings.
		/// </summary>
		public virtual System.Collections.Generic.Dictionary<string, string> ToDictionary() {
			return DictionaryHelper.Add(new System.Collections.Generic.Dictionary<string, string> {
				{
					"tmplAnlageBemerkung",
					(this.Bemerkung ?? string.Empty)
				},
				{
					"tmplAnlageBezeichnung",
					(this.Bezeichnung ?? string.Empty)
				},
				{
					"tmplAnlageKurzbezeichnung",
					(this.Kurzbezeichnung ?? string.Empty)
				}
			}, this.Adresse.ToDictionary());
		}

		/// <summary>
		/// For each field, ErzeugeHistorie gets the current value, the other value (or "-" when
		/// value is null) and rotate, and only non-null results are kept; the address and
		/// KeyCompound fields are compared after that and merged in.
		/// </summary>
		public KeyHistorieDataCollection Vergleiche(KeyAnlage value, bool rotate) {
			KeyHistorieDataCollection collection = new KeyHistorieDataCollection();
			KeyHistorieData data = PropertyHelper.ErzeugeHistorie(this.myBemerkung, ((value == null) ? "-" : value.Bemerkung), HistorieFeldBemerkung, rotate);
			if ((data != null)) {
				collection.Add(data);
			}
			data = PropertyHelper.ErzeugeHistorie(this.myBezeichnung, ((value == null) ? "-" : value.Bezeichnung), HistorieFeldBezeichnung, rotate);
			if ((data != null)) {
				collection.Add(data);
			}
			data = PropertyHelper.ErzeugeHistorie(this.myKurzbezeichnung, ((value == null) ? "-" : value.Kurzbezeichnung), HistorieFeldKurzbezeichnung, rotate);
			if ((data != null)) {
				collection.Add(data);
			}
			data = PropertyHelper.ErzeugeHistorie(this.mySyncId, ((value == null) ? "-" : value.SyncId), HistorieFeldSyncId, rotate);
			if ((data != null)) {
				collection.Add(data);
			}
			KeyHistorieDataCollection newset = this.myKeyAdresse.Vergleiche(((value == null) ? null : value.Adresse), rotate, string.Empty);
			collection = PropertyHelper.AddToCollection(collection, newset);
			KeyHistorieDataCollection neuesetuebergeordnet = PropertyHelper.VergleicheCompound(this, value, rotate);
			collection = PropertyHelper.AddToCollection(collection, neuesetuebergeordnet);
			// When there are no differences this returns null instead of an empty collection, so
			// callers must check for null.
			if ((collection.Count > 0)) {
				return collection;
			}
			return null;
		}

		/// <summary>
		/// Flattens the address into keys prefixed with Adresse_ and writes empty strings for
		/// nulls, so every key is present.
		/// </summary>
		public MongoDB.Bson.BsonDocument ToBson() {
			MongoDB.Bson.BsonDocument bson = new MongoDB.Bson.BsonDocument();
			bson.Add("Bezeichnung", (this.Bezeichnung ?? string.Empty));
			bson.Add("Kurzbezeichnung", (this.Kurzbezeichnung ?? string.Empty));
			bson.Add("Bemerkung", (this.Bemerkung ?? string.Empty));
			bson.Add("SyncId", (this.SyncId ?? string.Empty));
			bson.Add("Adresse_Name1", (this.Adresse.Name1 ?? string.Empty));
			bson.Add("Adresse_Name2", (this.Adresse.Name2 ?? string.Empty));
			bson.Add("Adresse_Adresse1", (this.Adresse.Adresse1 ?? string.Empty));
			bson.Add("Adresse_Adresse2", (this.Adresse.Adresse2 ?? string.Empty));
			bson.Add("Adresse_Land", (this.Adresse.Land ?? string.Empty));
			bson.Add("Adresse_Ort", (this.Adresse.Ort ?? string.Empty));
			bson.Add("Adresse_Postleitzahl", (this.Adresse.Postleitzahl ?? string.Empty));
			return bson;
		}
	}
}
