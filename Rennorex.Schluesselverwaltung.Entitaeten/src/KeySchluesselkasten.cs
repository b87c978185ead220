/*
 * Models a key box with its remark, designation, sync id, location address and responsible person,
 * built on KeyCompound. Each instance starts with non-null nested objects and fixed compound
 * defaults. CheckForEmpty normalises empty strings on the box and its nested objects, ToDictionary
 * and ToBson flatten it for templates and storage, and Vergleiche lists the fields that differ
 * from another instance. Standort and Verantwortlich must stay non-null, because ToDictionary,
 * ToBson and Vergleiche use them without checks.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using Liste;
	using MongoDB.Bson;
	using System;
	using System.Collections.Generic;
	using Validation;

	[Serializable]
	public class KeySchluesselkasten : KeyCompound {
		/// <summary>
		/// Field names under which Vergleiche records history entries for the box's own string
		/// properties.
		/// </summary>
		private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
		private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
		private const string HistorieFeldSyncId = "HistorieFeldSyncId";
		private string mybemerkung;
		private string mybezeichnung;
		private KeyAdresse mystandort;
		private string mySyncId;
		private KeyPerson myverantwortlich;

		/// <summary>
		/// Creates the nested objects and empty strings so every member is usable at once, and
		/// gives MandantId, Version and GroupId fixed starting values.
		/// </summary>
		public KeySchluesselkasten() {
			myverantwortlich = new KeyPerson();
			mystandort = new KeyAdresse();
			mybemerkung = string.Empty;
			mybezeichnung = string.Empty;
			mySyncId = string.Empty;
			MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
			Version = 1;
			GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
		}

		public string Bemerkung {
			get => mybemerkung;
			set => mybemerkung = value;
		}

		public string Bezeichnung {
			get => mybezeichnung;
			set => mybezeichnung = value;
		}

		public KeyAdresse Standort {
			get => mystandort;
			set => mystandort = value;
		}

		public string SyncId {
			get => mySyncId;
			set => mySyncId = value;
		}

		public KeyPerson Verantwortlich {
			get => myverantwortlich;
			set => myverantwortlich = value;
		}

		/// <summary>
		/// Prueft die Werte auf Empty und ersetzt diese gegebenenfalls
		/// durch null.
		/// </summary>
		/// <returns>Die geaenderte Instanz.</returns>
		public KeySchluesselkasten CheckForEmpty() {
			// me is the same object as this, so the properties change in place and the caller gets
			// its own instance back. Standort and Verantwortlich are replaced by whatever their
			// own CheckForEmpty returns.
			KeySchluesselkasten me = this;
			me.Bemerkung = KonvertEmptyString(mybemerkung);
			me.Bezeichnung = KonvertEmptyString(mybezeichnung);
			me.SyncId = KonvertEmptyString(mySyncId);
			me.Standort = me.Standort.CheckForEmpty();
			me.Verantwortlich = me.Verantwortlich.CheckForEmpty();
			return this;
		}

		public bool IsValid() => Validiere().IsValid;

		/// <summary>
		/// Merges the box's two keys with the Standort dictionary first, then with the
		/// Verantwortlich dictionary, through DictionaryHelper.Add.
		/// </summary>
		public Dictionary<string, string> ToDictionary() => DictionaryHelper.Add(
			DictionaryHelper.Add(new Dictionary<string, string>
				{
					{ "tmplSchluesselkastenBemerkung", Bemerkung },
					{ "tmplSchluesselkastenBezeichnung", Bezeichnung }
				},
				Standort.ToDictionary()),
			Verantwortlich.ToDictionary());

		public BsonDocument ToBson() {
			BsonDocument doc = new BsonDocument();
			// Each value falls back to an empty string, so a box already passed through
			// CheckForEmpty still yields string fields. Only the box and its Standort address are
			// written, with the address parts flattened under a Standort_ prefix.
			_ = doc.Add("Bezeichnung", Bezeichnung ?? string.Empty);
			_ = doc.Add("Bemerkung", Bemerkung ?? string.Empty);
			_ = doc.Add("SyncId", SyncId ?? string.Empty);
			_ = doc.Add("Standort_Name1", Standort.Name1 ?? string.Empty);
			_ = doc.Add("Standort_Name2", Standort.Name2 ?? string.Empty);
			_ = doc.Add("Standort_Adresse1", Standort.Adresse1 ?? string.Empty);
			_ = doc.Add("Standort_Adresse2", Standort.Adresse2 ?? string.Empty);
			_ = doc.Add("Standort_Land", Standort.Land ?? string.Empty);
			_ = doc.Add("Standort_Ort", Standort.Ort ?? string.Empty);
			_ = doc.Add("Standort_Postleitzahl", Standort.Postleitzahl ?? string.Empty);
			return doc;
		}

		public override FluentValidation.Results.ValidationResult Validiere() => new KeySchluesselkastenValidator().Validate(this);

		public KeyHistorieDataCollection Vergleiche(KeySchluesselkasten value, bool rotate) {
			KeyHistorieDataCollection bestand = new KeyHistorieDataCollection();
			// A null comparison object counts as holding "-" for each string. ErzeugeHistorie may
			// return null, and only non-null entries are kept.
			KeyHistorieData tmp = PropertyHelper.ErzeugeHistorie(mybemerkung, value == null ? "-" : value.Bemerkung, HistorieFeldBemerkung, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(mybezeichnung, value == null ? "-" : value.Bezeichnung, HistorieFeldBezeichnung, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(mySyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncId, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			// Nested results are merged through AddToCollection, and bestand is reassigned to its
			// return value each time.
			KeyHistorieDataCollection tmpColl = mystandort.Vergleiche(value?.Standort, rotate, string.Empty);
			bestand = PropertyHelper.AddToCollection(bestand, tmpColl);

			tmpColl = myverantwortlich.Vergleiche(value?.Verantwortlich, rotate);
			// The person's Bemerkung, SyncId, address and compound fields share the box's names; prefixed to stay unique.
			foreach (KeyHistorieData feld in tmpColl ?? new KeyHistorieDataCollection()) feld.FieldName = "Verantwortlich_" + feld.FieldName;
			bestand = PropertyHelper.AddToCollection(bestand, tmpColl);
			KeyHistorieDataCollection tmpCollBase = PropertyHelper.VergleicheCompound(this, value, rotate);
			bestand = PropertyHelper.AddToCollection(bestand, tmpCollBase);
			// Returns null instead of an empty collection when no field differed.
			return bestand.Count > 0 ? bestand : null;
		}
	}
}
