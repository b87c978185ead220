/*
 * Builds two parallel string arrays, FieldNames and FieldValues, that pair placeholder names with
 * the text to put into a report or receipt. The record-based constructors fill up to 100
 * preallocated slots with one shared counter for both arrays. They use only the first key entry
 * and first cylinder entry plus the person, then shrink both arrays to the filled count. Most
 * values are written twice, once under a plain name and once under a "##"-prefixed name, and
 * ToBson exports only the "##" pairs. The parameterless constructor yields a fixed four-field
 * sample set.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
	using System;
	using System.Linq;

	using MongoDB.Bson;

	public class KeyMergeData
	{
		/// <summary>
		/// Index i of FieldNames belongs to index i of FieldValues; every constructor gives both
		/// arrays the same length.
		/// </summary>
		public string[] FieldNames { get; private set; }
		public string[] FieldValues { get; private set; }

		/// <summary>
		/// Allocates 100 slots in each array and fills none of them, so every name stays null; the
		/// next three overloads behave the same way.
		/// </summary>
		public KeyMergeData(KeyPerson person, KeySchluesselEntleihe entleihe)
		{
			FieldNames = new string[100];
			FieldValues = new string[100];
		}
		
		public KeyMergeData(KeyPerson person, KeyZylinderEntleihe entleihe)
		{
			FieldNames = new string[100];
			FieldValues = new string[100];
		}

		public KeyMergeData(KeyPerson person, KeyZylinderRueckgabe rueckgabe)
		{
			FieldNames = new string[100];
			FieldValues = new string[100];
		}

		public KeyMergeData(KeyPerson person, KeySchluesselRueckgabe rueckgabe)
		{
			FieldNames = new string[100];
			FieldValues = new string[100];
		}
		
		/// <summary>
		/// Gives both arrays the requested length with all entries null; a negative size makes the
		/// array creation throw.
		/// </summary>
		public KeyMergeData(int size)
		{
			FieldNames = new string[size];
			FieldValues = new string[size];
		}

		/// <summary>
		/// Yields exactly two pairs, ##reportname and ##username, and ToBson exports both.
		/// </summary>
		public KeyMergeData(string reportname, string username)
		{
			var names = new string[100];
			var values = new string[100];
			var x = 0;

			names[x] = "##reportname";
			values[x] = reportname;
			x++;
			names[x] = "##username";
			values[x] = username;
			x++;

			// Array.Resize trims to the filled count x (2 here) and drops the unused null slots;
			// values is sized from names so the two arrays stay equal in length.
			Array.Resize(ref names, x);
			Array.Resize(ref values, names.Length);

			this.FieldNames = names;
			this.FieldValues = values;
		}

		/// <summary>
		/// Same as the two-argument form plus ##entityId, giving three pairs that are all exported
		/// by ToBson.
		/// </summary>
		public KeyMergeData(string reportname, string username, string entity)
		{
			var names = new string[100];
			var values = new string[100];
			var x = 0;
			names[x] = "##reportname";
			values[x] = reportname;
			x++;
			names[x] = "##username";
			values[x] = username;
			x++;
			names[x] = "##entityId";
			values[x] = entity;
			x++;
			Array.Resize(ref names, x);
			Array.Resize(ref values, names.Length);
			this.FieldNames = names;
			this.FieldValues = values;
		}

		/// <summary>
		/// Fills at most 35 pairs: 17 from the first key loan, 11 from the first cylinder loan and
		/// 7 from the person, well below the 100 preallocated slots. Each section is skipped when
		/// its source is null or empty, and with none present both arrays end up empty. info itself
		/// must not be null.
		/// </summary>
		public KeyMergeData(KeyAusgabeBelegInformationen info)
		{
			var size = 0;

			var names = new string[100];
			var values = new string[100];

			// A null or empty key-loan list skips the whole section; FirstOrDefault can still
			// yield a null element, which is checked next.
			if ((null != info.SchluesselEntleihen) && info.SchluesselEntleihen.Any())
			{
				var entleihe = info.SchluesselEntleihen.FirstOrDefault();
				if (null != entleihe)
				{
					// entitaet falls back from Bezeichnung to Nummer to Praegung. For Bezeichnung
					// "" and Nummer "A12" it becomes "A12", and it stays empty only if all three
					// are empty.
					var entitaet = entleihe.BetroffenerSchluessel.Bezeichnung;
					if (string.IsNullOrEmpty(entitaet))
					{
						entitaet = entleihe.BetroffenerSchluessel.Nummer;
					}
					if (string.IsNullOrEmpty(entitaet))
					{
						entitaet = entleihe.BetroffenerSchluessel.Praegung;
					}

					// The three separate display values replace an empty source with "-". With
					// Bezeichnung empty, the bezeichnung field shows "-" while entitaet uses the
					// next fallback.
					var praegung = entleihe.BetroffenerSchluessel.Praegung;
					if (string.IsNullOrEmpty(praegung))
					{
						praegung = "-";
					}

					var bezeichnung = entleihe.BetroffenerSchluessel.Bezeichnung;
					if (string.IsNullOrEmpty(bezeichnung))
					{
						bezeichnung = "-";
					}

					var nummer = entleihe.BetroffenerSchluessel.Nummer;
					if (string.IsNullOrEmpty(nummer))
					{
						nummer = "-";
					}

					names[size] = "praegung";
					values[size] = praegung;
					size++;

					names[size] = "nummer";
					values[size] = nummer;
					size++;

					names[size] = "bezeichnung";
					values[size] = bezeichnung;
					size++;

					names[size] = "entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "anzahl";
					values[size] = entleihe.Anzahl.ToString();
					size++;

					names[size] = "ausgabedatum";
					// ToShortDateString formats with the current culture, so the text depends on
					// the machine's settings.
					values[size] = entleihe.AusleihDatum.ToShortDateString();
					size++;

					// Unless the loan is permanent, the return date shows the loan's return date.
					names[size] = "rueckgabedatum";
					if (!entleihe.Dauerleihe)
					{
						values[size] = entleihe.RueckgabeDatum.ToShortDateString();
					}
					else
					{
						values[size] = "Ausgabe in Dauerleihe";
					}

					size++;

					names[size] = "suchid";
					values[size] = entleihe.Barcode;
					size++;

					// The "##" block repeats the display values for ToBson and adds the key's Id
					// as ##entityId.
					names[size] = "##entityId";
					values[size] = entleihe.BetroffenerSchluessel.Id;
					size++;

					names[size] = "##suchId";
					values[size] = entleihe.Barcode;
					size++;

					names[size] = "##praegung";
					values[size] = praegung;
					size++;

					names[size] = "##nummer";
					values[size] = nummer;
					size++;

					names[size] = "##bezeichnung";
					values[size] = bezeichnung;
					size++;

					names[size] = "##entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "##anzahl";
					values[size] = entleihe.Anzahl.ToString();
					size++;

					names[size] = "##ausgabedatum";
					values[size] = entleihe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "##rueckgabedatum";
					if (!entleihe.Dauerleihe)
					{
						values[size] = entleihe.RueckgabeDatum.ToShortDateString();
					}
					else
					{
						values[size] = "Ausgabe in Dauerleihe";
					}

					size++;
				}
			}

			// The cylinder section takes Bezeichnung alone for entitaet, with no fallback and no
			// "-" replacement. If a key loan was also present, names such as entitaet and ##anzahl
			// now occur twice in the arrays.
			if ((null != info.ZylinderEntleihen) && info.ZylinderEntleihen.Any())
			{
				var entleihe = info.ZylinderEntleihen.FirstOrDefault();
				if (null != entleihe)
				{
					var entitaet = entleihe.BetroffenerZylinder.Bezeichnung;
					names[size] = "entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "anzahl";
					values[size] = entleihe.Anzahl.ToString();
					size++;

					names[size] = "ausgabedatum";
					values[size] = entleihe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "rueckgabedatum";
					if (!entleihe.Dauerleihe)
					{
						values[size] = entleihe.RueckgabeDatum.ToShortDateString();
					}
					else
					{
						values[size] = "Ausgabe in Dauerleihe";
					}

					size++;

					names[size] = "suchid";
					values[size] = entleihe.Barcode;
					size++;

					names[size] = "##entityId";
					values[size] = entleihe.BetroffenerZylinder.Id;
					size++;

					names[size] = "##suchId";
					values[size] = entleihe.Barcode;
					size++;

					names[size] = "##entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "##anzahl";
					values[size] = entleihe.Anzahl.ToString();
					size++;

					names[size] = "##ausgabedatum";
					values[size] = entleihe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "##rueckgabedatum";
					if (!entleihe.Dauerleihe)
					{
						values[size] = entleihe.RueckgabeDatum.ToShortDateString();
					}
					else
					{
						values[size] = "Ausgabe in Dauerleihe";
					}

					size++;
				}
			}

			// Person values pass through StringSave, so null or empty become string.Empty;
			// ##PersonId is copied as it is. Adresse must be non-null because Name1 is read from
			// it.
			if (null != info.Person)
			{
				names[size] = "empfaenger";
				values[size] = this.StringSave(info.Person.Adresse.Name1);
				size++;

				names[size] = "anrede";
				values[size] = this.StringSave(info.Person.Anrede);
				size++;

				names[size] = "abteilung";
				values[size] = this.StringSave(info.Person.Abteilung);
				size++;

				names[size] = "##empfaenger";
				values[size] = this.StringSave(info.Person.Adresse.Name1);
				size++;

				names[size] = "##anrede";
				values[size] = this.StringSave(info.Person.Anrede);
				size++;

				names[size] = "##abteilung";
				values[size] = this.StringSave(info.Person.Abteilung);
				size++;

				names[size] = "##PersonId";
				values[size] = info.Person.Id;
				size++;
			}

			// Trims both arrays to size; for example, a key loan plus a person gives 17 + 7 = 24
			// pairs.
			Array.Resize(ref names, size);
			Array.Resize(ref values, names.Length);

			this.FieldNames = names;
			this.FieldValues = values;
		}

		/// <summary>
		/// Mirrors the issue form for returns: up to 14 pairs from the first key return, 11 from
		/// the first cylinder return and 7 from the person, 32 at most. There is no Dauerleihe
		/// check here, so the return date is always formatted.
		/// </summary>
		public KeyMergeData(KeyRueckgabeBelegInformationen info)
		{
			var names = new string[100];
			var values = new string[100];
			var size = 0;

			if ((null != info.SchluesselRueckgabe) && info.SchluesselRueckgabe.Any())
			{
				var rueckgabe = info.SchluesselRueckgabe.FirstOrDefault();
				if (null != rueckgabe)
				{
					var entitaet = rueckgabe.BetroffenerSchluessel.Bezeichnung;
					if (string.IsNullOrEmpty(entitaet))
					{
						entitaet = rueckgabe.BetroffenerSchluessel.Nummer;
					}
					if (string.IsNullOrEmpty(entitaet))
					{
						entitaet = rueckgabe.BetroffenerSchluessel.Praegung;
					}

					var praegung = rueckgabe.BetroffenerSchluessel.Praegung;
					if (string.IsNullOrEmpty(praegung))
					{
						praegung = "-";
					}

					var bezeichnung = rueckgabe.BetroffenerSchluessel.Bezeichnung;
					if (string.IsNullOrEmpty(bezeichnung))
					{
						bezeichnung = "-";
					}

					var nummer = rueckgabe.BetroffenerSchluessel.Nummer;
					if (string.IsNullOrEmpty(nummer))
					{
						nummer = "-";
					}

					names[size] = "praegung";
					values[size] = praegung;
					size++;

					names[size] = "nummer";
					values[size] = nummer;
					size++;

					names[size] = "bezeichnung";
					values[size] = bezeichnung;
					size++;

					names[size] = "entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "anzahl";
					values[size] = rueckgabe.Anzahl.ToString();
					size++;

					names[size] = "ausgabedatum";
					values[size] = rueckgabe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "rueckgabedatum";
					// The return date is the day of this return.
					values[size] = rueckgabe.RueckgabeDatum.ToShortDateString();
					size++;

					names[size] = "suchid";
					values[size] = rueckgabe.Barcode;
					size++;

					// This "##" block has no ##praegung, ##nummer or ##bezeichnung, and it uses
					// the key ##suchid in lower case rather than ##suchId as in the issue form.
					names[size] = "##entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "##anzahl";
					values[size] = rueckgabe.Anzahl.ToString();
					size++;

					names[size] = "##ausgabedatum";
					values[size] = rueckgabe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "##rueckgabedatum";
					values[size] = rueckgabe.RueckgabeDatum.ToShortDateString();
					size++;

					names[size] = "##suchid";
					values[size] = rueckgabe.Barcode;
					size++;

					names[size] = "##entityId";
					values[size] = rueckgabe.BetroffenerSchluessel.Id;
					size++;
				}
			}

			if ((null != info.ZylinderRueckgabe) && info.ZylinderRueckgabe.Any())
			{
				var rueckgabe = info.ZylinderRueckgabe.FirstOrDefault();
				if (null != rueckgabe)
				{
					var entitaet = rueckgabe.BetroffenerZylinder.Bezeichnung;
					names[size] = "entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "anzahl";
					values[size] = rueckgabe.Anzahl.ToString();
					size++;

					names[size] = "ausgabedatum";
					values[size] = rueckgabe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "rueckgabedatum";
					values[size] = rueckgabe.RueckgabeDatum.ToShortDateString();
					size++;

					names[size] = "suchid";
					values[size] = rueckgabe.Barcode;
					size++;

					names[size] = "##entitaet";
					values[size] = entitaet;
					size++;

					names[size] = "##anzahl";
					values[size] = rueckgabe.Anzahl.ToString();
					size++;

					names[size] = "##ausgabedatum";
					values[size] = rueckgabe.AusleihDatum.ToShortDateString();
					size++;

					names[size] = "##rueckgabedatum";
					values[size] = rueckgabe.RueckgabeDatum.ToShortDateString();
					size++;

					names[size] = "##suchid";
					values[size] = rueckgabe.Barcode;
					size++;

					names[size] = "##entityId";
					values[size] = rueckgabe.BetroffenerZylinder.Id;
					size++;
				}
			}

			if (null != info.Person)
			{
				names[size] = "empfaenger";
				values[size] = this.StringSave(info.Person.Adresse.Name1);
				size++;

				names[size] = "anrede";
				values[size] = this.StringSave(info.Person.Anrede);
				size++;

				names[size] = "abteilung";
				values[size] = this.StringSave(info.Person.Abteilung);
				size++;

				names[size] = "##empfaenger";
				values[size] = this.StringSave(info.Person.Adresse.Name1);
				size++;

				names[size] = "##anrede";
				values[size] = this.StringSave(info.Person.Anrede);
				size++;

				names[size] = "##abteilung";
				values[size] = this.StringSave(info.Person.Abteilung);
				size++;

				names[size] = "##PersonId";
				values[size] = info.Person.Id;
				size++;
			}

			Array.Resize(ref names, size);
			Array.Resize(ref values, names.Length);

			this.FieldNames = names;
			this.FieldValues = values;
		}

		/// <summary>
		/// Copies only pairs whose name starts with "##" into a new BsonDocument, keeping array
		/// order. An exception for one pair, such as the NullReferenceException from a null name in
		/// an unfilled slot, is caught and that pair is skipped, so whatever was added is returned.
		/// </summary>
		public BsonDocument ToBson()
		{
			var obj = new BsonDocument();

			for(var tmpI = 0; tmpI < FieldNames.Length; tmpI ++)
			{
				try
				{
					if (FieldNames[tmpI].StartsWith("##"))
					{
						obj.Add(new BsonElement(FieldNames[tmpI], FieldValues[tmpI]));
					}
				}
				catch (Exception)
				{
				}
			}

			return obj;
		}

		/// <summary>
		/// Sample set of four plain-named pairs; none starts with "##", so ToBson on this instance
		/// returns an empty document.
		/// </summary>
		public KeyMergeData()
		{
			FieldNames = new string[4];
			FieldValues = new string[4];

			FieldNames[0] = "empfaenger";
			FieldNames[1] = "entitaet";
			FieldNames[2] = "anzahl";
			FieldNames[3] = "suchid";

			FieldValues[0] = "Dr. Hans-Peter Tester";
			FieldValues[1] = "Schlüssel Hauseingang";
			FieldValues[2] = "1";
			FieldValues[3] = KeyBarcodeHelper.EncryptAndMark(null, KeyBarcodeHelper.BarcodeMode.SchluesselEntleihe);
		}

        /// <summary>
        /// Maps null and empty to string.Empty and returns any other string unchanged, so the
        /// person values written above are never null.
        /// </summary>
        private string StringSave(string daten)
        {
            if (string.IsNullOrEmpty(daten))
            {
                return string.Empty;
            }

            return daten;
        }
	}
}
