/*
 * Holds an object's descriptive fields plus a KeyAdresse on top of KeyCompound, and turns them
 * into a template dictionary, a BSON document, a validation result or a change history. A new
 * instance starts with empty strings, a fresh address, Version 1 and fixed MandantId and GroupId
 * strings; only SyncId starts null. Vergleiche diffs each own field, then the address, then the
 * KeyCompound part against another instance, and returns null when nothing differs.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
	using System;
	using System.Collections.Generic;

	using FluentValidation.Results;

	using MongoDB.Bson;

	using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
	using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

	/// <summary>
	/// Die Kapselung eines KeyObjekt.
	/// </summary>
	[Serializable]
	public class KeyObjekt : KeyCompound
	{
		/// <summary>
		/// Der Historiefeldname für Bemerkung.
		/// </summary>
		private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";

		/// <summary>
		/// Der Historiefeldname für Bezeichnung.
		/// </summary>
		private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";

		/// <summary>
		/// Der Historiefeldname für Kurzbezeichnung.
		/// </summary>
		private const string HistorieFeldKurzbezeichnung = "HistorieFeldKurzbezeichnung";

		/// <summary>
		/// Der Historiefeldname für SyncId.
		/// </summary>
		private const string HistorieFeldSyncId = "HistorieFeldSyncId";

		/// <summary>
		/// Der Historiefeldname für Typ.
		/// </summary>
		private const string HistorieFeldTyp = "HistorieFeldTyp";

		/// <summary>
		/// Die Schlüsseladresse
		/// </summary>
		private KeyAdresse myKeyAdresse;

		/// <summary>
		/// Die Bemerkung.
		/// </summary>
		private string myBemerkung;

		/// <summary>
		/// Die Bezeichnung.
		/// </summary>
		private string myBezeichnung;

		/// <summary>
		/// Die Kurzbezeichnung.
		/// </summary>
		private string myKurzbezeichnung;

		/// <summary>
		/// Die Sync-Id.
		/// </summary>
		private string mySyncId;

		/// <summary>
		/// Der Typ.
		/// </summary>
		private string myTyp;

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="KeyObjekt"/> Klasse.
		/// </summary>
		public KeyObjekt()
		{
			myKeyAdresse = new KeyAdresse();
			myBemerkung = string.Empty;
			myBezeichnung = string.Empty;
			myKurzbezeichnung = string.Empty;
			myTyp = string.Empty;
			// MandantId and GroupId get fixed literal ids and Version starts at 1, so every
			// instance not assigned otherwise shares these values.
			this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
			this.Version = 1;
			this.GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
		}

		/// <summary>
		/// The setter accepts null, but ToDictionary, ToBson and Vergleiche read from Adresse
		/// directly and need it non-null.
		/// </summary>
		public KeyAdresse Adresse
		{
			get { return myKeyAdresse; }

			set { myKeyAdresse = value; }
		}

		public string Bemerkung
		{
			get { return myBemerkung; }

			set { myBemerkung = value; }
		}

		public string Bezeichnung
		{
			get { return myBezeichnung; }

			set { myBezeichnung = value; }
		}

		public string Kurzbezeichnung
		{
			get { return myKurzbezeichnung; }

			set { myKurzbezeichnung = value; }
		}

		public string SyncId
		{
			get { return mySyncId; }

			set { mySyncId = value; }
		}

		public string Typ
		{
			get { return myTyp; }

			set { myTyp = value; }
		}

		/// <summary>
		/// Passes each string field through KonvertEmptyString and the address through its own
		/// CheckForEmpty. tmpT is the same object, so the instance is changed in place and
		/// returned, not copied.
		/// </summary>
		public KeyObjekt CheckForEmpty()
		{
			var tmpT = this;
			tmpT.Adresse = Adresse.CheckForEmpty();
			tmpT.Bemerkung = KonvertEmptyString(myBemerkung);
			tmpT.Bezeichnung = KonvertEmptyString(myBezeichnung);
			tmpT.Kurzbezeichnung = KonvertEmptyString(myKurzbezeichnung);
			tmpT.SyncId = KonvertEmptyString(mySyncId);
			tmpT.Typ = KonvertEmptyString(myTyp);

			return this;
		}

		public bool IsValid()
		{
			return Validiere().IsValid;
		}

		/// <summary>
		/// Null fields become string.Empty before the four tmplObjekt entries are combined with the
		/// address's dictionary through DictionaryHelper.Add; Typ is included here, unlike in
		/// ToBson.
		/// </summary>
		public virtual Dictionary<string, string> ToDictionary()
		{
			return DictionaryHelper.Add(
				new Dictionary<string, string>()
					{
						{ "tmplObjektBemerkung", Bemerkung ?? string.Empty },
						{ "tmplObjektBezeichnung", Bezeichnung ?? string.Empty },
						{ "tmplObjektKurzbezeichnung", Kurzbezeichnung ?? string.Empty },
						{ "tmplObjektTyp", Typ ?? string.Empty }
					},
				Adresse.ToDictionary());
		}

		/// <summary>
		/// Writes a flat document: the four own strings other than Typ, then seven address parts
		/// under Adresse_-prefixed keys, with each null replaced by string.Empty.
		/// </summary>
		public BsonDocument ToBson()
		{
			var result = new BsonDocument();
			result.Add("Bezeichnung", Bezeichnung ?? string.Empty);
			result.Add("Kurzbezeichnung", Kurzbezeichnung ?? string.Empty);
			result.Add("Bemerkung", Bemerkung ?? string.Empty);
			result.Add("SyncId", SyncId ?? string.Empty);
			result.Add("Adresse_Name1", Adresse.Name1 ?? string.Empty);
			result.Add("Adresse_Name2", Adresse.Name2 ?? string.Empty);
			result.Add("Adresse_Adresse1", Adresse.Adresse1 ?? string.Empty);
			result.Add("Adresse_Adresse2", Adresse.Adresse2 ?? string.Empty);
			result.Add("Adresse_Land", Adresse.Land ?? string.Empty);
			result.Add("Adresse_Ort", Adresse.Ort ?? string.Empty);
			result.Add("Adresse_Postleitzahl", Adresse.Postleitzahl ?? string.Empty);
			return result;
		}

		/// <summary>
		/// Delegates to KeyObjektValidator; IsValid reports only this result's IsValid flag.
		/// </summary>
		public override ValidationResult Validiere()
		{
			return new KeyObjektValidator().Validate(this);
		}

		/// <summary>
		/// Each ErzeugeHistorie call compares an own field with the other instance's field and
		/// yields null when it has nothing to record, so only non-null entries are added. With
		/// value null, every field is compared against "-". rotate is passed unchanged to every
		/// helper.
		/// </summary>
		public KeyHistorieDataCollection Vergleiche(KeyObjekt value, bool rotate)
		{
			var result = new KeyHistorieDataCollection();

			var tmpData = PropertyHelper.ErzeugeHistorie(myBemerkung, value == null ? "-" : value.Bemerkung, HistorieFeldBemerkung, rotate);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myBezeichnung, value == null ? "-" : value.Bezeichnung, HistorieFeldBezeichnung, rotate);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}
			
			tmpData = PropertyHelper.ErzeugeHistorie(myKurzbezeichnung, value == null ? "-" : value.Kurzbezeichnung, HistorieFeldKurzbezeichnung, rotate);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}
			
			tmpData = PropertyHelper.ErzeugeHistorie(mySyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncId, rotate);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}
			
			tmpData = PropertyHelper.ErzeugeHistorie(myTyp, value == null ? "-" : value.Typ, HistorieFeldTyp, rotate);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			// When value is null, the address comparison receives null instead of this line
			// throwing.
			var adresse = myKeyAdresse.Vergleiche(value?.Adresse, rotate, string.Empty);
			result = PropertyHelper.AddToCollection(result, adresse);

			// The inherited KeyCompound fields are compared last, after the object's own fields
			// and the address.
			var compound = PropertyHelper.VergleicheCompound(this, value, rotate);
			result = PropertyHelper.AddToCollection(result, compound);

			// An empty collection is turned into null, so callers test for null rather than for
			// Count 0.
			if (result.Count > 0)
			{
				return result;
			}

			return null;
		}
	}
}
