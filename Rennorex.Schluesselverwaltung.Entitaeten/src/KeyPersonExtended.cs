/*
 * Extends KeyCompoundExtended with a person's contact and employment fields and an address. An
 * instance is built either empty or from a KeyPerson plus the Assigned values of another
 * KeyCompoundExtended. AusgetretenAm and AnredeName derive display text, ToDictionary feeds
 * templates, and Validiere checks only the address. Vergleiche lists field-by-field changes
 * against another instance, address included, and returns null when there are none; CheckForEmpty
 * normalises the strings of the same instance in place.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
	using System;
	using System.Collections.Generic;

	using FluentValidation.Results;

	using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
	using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

	[Serializable]
	public class KeyPersonExtended : KeyCompoundExtended
	{
		/// <summary>
		/// Keys naming the compared field in each history entry that Vergleiche produces.
		/// </summary>
		private const string HistorieFeldAbteilung = "HistorieFeldAbteilung";

		private const string HistorieFeldAnrede = "HistorieFeldAnrede";

		private const string HistorieFeldAusgetreten = "HistorieFeldAusgetreten";

		private const string HistorieFeldAustritt = "HistorieFeldAustritt";

		private const string HistorieFeldAuthentisierung = "HistorieFeldAuthentisierung";

		private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";

		private const string HistorieFeldEmail = "HistorieFeldEmail";

		private const string HistorieFeldHandy = "HistorieFeldHandy";

		private const string HistorieFeldPersonalnummer = "HistorieFeldPersonalnummer";

		private const string HistorieFeldSyncId = "HistorieFeldSyncId";

		private const string HistorieFeldTelefon = "HistorieFeldTelefon";

		private KeyAdresse myKeyAdresse;
		
		/// <summary>
		/// Backing field for Anrede, also read by AnredeName.
		/// </summary>
		private string myTsAnrede;

		private string myAbteilung;

		private bool myAusgetreten;

		/// <summary>
		/// DateTime.MinValue is the "no exit date" marker that AusgetretenAm checks.
		/// </summary>
		private DateTime myAustritt;

		private string myAuthentisierung;

		private string myBemerkung;

		private string myEmail;

		private string myHandy;

		private string myPersonalnummer;

		private string mySyncId;

		private string myTelefon;

		/// <summary>
		/// Final state: empty strings for most fields, Bemerkung "-", Anrede, Authentisierung and
		/// SyncId null, Austritt DateTime.MinValue, Version 1, and fixed MandantId and GroupId
		/// strings.
		/// </summary>
		public KeyPersonExtended()
		{
			myKeyAdresse = new KeyAdresse();
			myAbteilung = string.Empty;
			myAustritt = DateTime.MaxValue;
			myBemerkung = "-";
			myEmail = string.Empty;
			myHandy = string.Empty;
			myPersonalnummer = string.Empty;
			myTelefon = string.Empty;
			myAustritt = DateTime.MinValue;
			this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
			this.Version = 1;
			this.GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
		}

		/// <summary>
		/// Copies the person's fields, but Anrede,
		/// Ausgetreten, Authentisierung and SyncId are not copied. The Adresse reference is shared
		/// with person, not copied.
		/// </summary>
		public KeyPersonExtended(KeyPerson person, KeyCompoundExtended comp)
		{
			this.Id = person.Id;
			this.myKeyAdresse = person.Adresse;
			this.myAbteilung = person.Abteilung;
			this.myAustritt = person.Austritt;
			this.myBemerkung = person.Bemerkung;
			this.myEmail = person.Email;
			this.myHandy = person.Handy;
			this.myPersonalnummer = person.Personalnummer;
			this.myTelefon = person.Telefon;
			this.MandantId = person.MandantId;
			this.Version = person.Version;
			this.GroupId = person.GroupId;
			this.Barcode = person.Barcode;

			// Ownership assignments come from comp, while MandantId and GroupId come from person;
			// both arguments must be non-null.
			this.AssignedCreator = comp.AssignedCreator;
			this.AssignedGroup = comp.AssignedGroup;
			this.AssignedMandant = comp.AssignedMandant;
		}

		public string Abteilung
		{
			get { return myAbteilung; }

			set { myAbteilung = value; }
		}

		public KeyAdresse Adresse
		{
			get { return myKeyAdresse; }

			set { myKeyAdresse = value; }
		}

		public string Anrede
		{
			get { return myTsAnrede; }

			set { myTsAnrede = value; }
		}

		/// <summary>
		/// Concatenates Anrede, a space and the address's Name1. A null Anrede yields a leading
		/// space, and the address must be non-null.
		/// </summary>
		public string AnredeName => myTsAnrede + " " + myKeyAdresse.Name1;

		public bool Ausgetreten
		{
			get { return myAusgetreten; }

			set { myAusgetreten = value; }
		}

		/// <summary>
		/// Returns "-" unless an exit date is set and Ausgetreten is true; for example, Austritt
		/// set with Ausgetreten false still gives "-". Otherwise the date is formatted with the
		/// current culture's short pattern.
		/// </summary>
		public string AusgetretenAm
		{
			get
			{
				if (myAustritt == DateTime.MinValue)
				{
					return "-";
				}

				if (!myAusgetreten)
				{
					return "-";
				}

				return myAustritt.ToShortDateString();
			}
		}

		public DateTime Austritt
		{
			get { return myAustritt; }

			set { myAustritt = value; }
		}

		public string Authentisierung
		{
			get { return myAuthentisierung; }

			set { myAuthentisierung = value; }
		}

		public string Bemerkung
		{
			get { return myBemerkung; }

			set { myBemerkung = value; }
		}

		public string Email
		{
			get { return myEmail; }

			set { myEmail = value; }
		}

		public string Handy
		{
			get { return myHandy; }

			set { myHandy = value; }
		}

		public string Personalnummer
		{
			get { return myPersonalnummer; }

			set { myPersonalnummer = value; }
		}

		public string SyncId
		{
			get { return mySyncId; }

			set { mySyncId = value; }
		}

		public string Telefon
		{
			get { return myTelefon; }

			set { myTelefon = value; }
		}

		/// <summary>
		/// Runs every string field through KonvertEmptyString and the address through its
		/// CheckForEmpty, changing this instance in place and returning it; Austritt and
		/// Ausgetreten are left untouched.
		/// </summary>
		public KeyPersonExtended CheckForEmpty()
		{
			var tmpT = this;
			tmpT.Abteilung = KonvertEmptyString(myAbteilung);
			tmpT.Anrede = KonvertEmptyString(myTsAnrede);
			tmpT.Authentisierung = KonvertEmptyString(myAuthentisierung);
			tmpT.Bemerkung = KonvertEmptyString(myBemerkung);
			tmpT.Email = KonvertEmptyString(myEmail);
			tmpT.Handy = KonvertEmptyString(Handy);
			tmpT.Personalnummer = KonvertEmptyString(myPersonalnummer);
			tmpT.SyncId = KonvertEmptyString(mySyncId);
			tmpT.Telefon = KonvertEmptyString(myTelefon);
			tmpT.Adresse = tmpT.Adresse.CheckForEmpty();

			return this;
		}

		public bool IsValid()
		{
			return Validiere().IsValid;
		}

		/// <summary>
		/// Values go in as they are, with no null replacement, and Austritt appears as the
		/// AusgetretenAm text; the result is merged with the address's dictionary by
		/// DictionaryHelper.Add.
		/// </summary>
		public Dictionary<string, string> ToDictionary()
		{
			return DictionaryHelper.Add(
				new Dictionary<string, string>()
					{
						{ "tmplPersonAbteilung", Abteilung },
						{ "tmplPersonAnrede", Anrede },
						{ "tmplPersonAustritt", AusgetretenAm },
						{ "tmplPersonBemerkung", Bemerkung },
						{ "tmplPersonEmail", Email },
						{ "tmplPersonHandy", Handy },
						{ "tmplPersonTelefon", Telefon },
						{ "tmplPersonPersonalnummer", Personalnummer }
					},
				Adresse.ToDictionary());
		}

		/// <summary>
		/// Only the address is validated; the person's own fields have no rules here, and IsValid
		/// reflects this result.
		/// </summary>
		public override ValidationResult Validiere()
		{
			return Adresse.Validiere();
		}

		/// <summary>
		/// value must be non-null because its members are read directly. Each ErzeugeHistorie call
		/// yields null when it has nothing to record, and only non-null entries are collected, in
		/// the order below, followed by the address changes.
		/// </summary>
		public KeyHistorieDataCollection Vergleiche(KeyPersonExtended value)
		{
			var result = new KeyHistorieDataCollection();

			var tmpData = PropertyHelper.ErzeugeHistorie(myAbteilung, value.Abteilung, HistorieFeldAbteilung);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myAusgetreten, value.Ausgetreten, HistorieFeldAusgetreten);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myAuthentisierung, value.Authentisierung, HistorieFeldAuthentisierung);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myBemerkung, value.Bemerkung, HistorieFeldBemerkung);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myEmail, value.Email, HistorieFeldEmail);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myHandy, value.Handy, HistorieFeldHandy);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myPersonalnummer, value.Personalnummer, HistorieFeldPersonalnummer);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(mySyncId, value.SyncId, HistorieFeldSyncId);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			tmpData = PropertyHelper.ErzeugeHistorie(myTelefon, value.Telefon, HistorieFeldTelefon);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			// Austritt is compared as a DateTime, not through the AusgetretenAm text.
			tmpData = PropertyHelper.ErzeugeHistorie(myAustritt, value.Austritt, HistorieFeldAustritt);
			if (null != tmpData)
			{
				result.Add(tmpData);
			}

			// Address changes are compared with rotate fixed to false and the same empty-string
			// argument that KeyObjekt passes.
			var adresse = myKeyAdresse.Vergleiche(value.Adresse, false, string.Empty);
			result = PropertyHelper.AddToCollection(result, adresse);

			// No differences gives null rather than an empty collection.
			if (result.Count > 0)
			{
				return result;
			}

			return null;
		}
	}
}
