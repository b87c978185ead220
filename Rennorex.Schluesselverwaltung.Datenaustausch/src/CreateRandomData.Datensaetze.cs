/*
 * Builds randomly filled entity objects for key-management test data: persons, keys, cylinders,
 * locking systems, key boxes, doors, objects, facilities, properties and loan records. Each entity
 * builder takes the id from its caller and fills the other fields from Faker generators, from the
 * class's anrede and bestand random sources, and from KeyBarcodeHelper.GenerateCode with a barcode
 * mode. The loan builders make their own GUID id instead. They link an article and a person passed
 * in as plain strings.
 */
using Faker;

using System;

using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
	public partial class CreateRandomData
	{
		/// <summary>
		/// Maps a draw from anrede.Next(3) to a salutation: 1 gives "Frau", 2 gives "Team", and any
		/// other value, such as 0, keeps the default "Herr".
		/// </summary>
		private string RandomAnrede()
		{
			Int32 a = anrede.Next(3);
			String erg = "Herr";
			if (a == 1)
			{
				erg = "Frau";
			}
			if (a == 2)
			{
				erg = "Team";
			}
			return erg;
		}

		private KeyPerson GetPerson(String id)
		{
			KeyPerson erg = new KeyPerson
			{
				Id = id,
				Anrede = RandomAnrede(),
				Adresse = new KeyAdresse() { Name1 = Faker.Name.FullName() },
				Personalnummer = Identification.SocialSecurityNumber(true),
				Telefon = Phone.Number(),
				Email = Internet.Email(),
				Bemerkung = Lorem.Sentence(20),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Person)
			};
			return erg;
		}

		private KeySchluessel GetSchluessel(String id)
		{
			// Suffix "1", Leihfrist 31 and Ausleihbar are the same for every generated key. Only
			// the number, the labels, the stock and the barcode differ between calls. Bestand is
			// drawn from the shared bestand source with bounds 1 and 33.
			KeySchluessel erg = new KeySchluessel
			{
				Id = id,
				Nummer = Identification.UkPassportNumber(),
				Bezeichnung = "Key-" + Identification.MedicareBeneficiaryIdentifier(),
				Praegung = Identification.UkNationalInsuranceNumber(false),
				Bestand = bestand.Next(1, 33),
				Suffix = "1",
				Leihfrist = 31,
				Ausleihbar = true,
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluessel)
			};
			return erg;
		}

		private KeyZylinder GetZylinder(String id)
		{
			// Laenge1 and Laenge2 are drawn separately, so nothing links the two lengths to each
			// other.
			KeyZylinder erg = new KeyZylinder
			{
				Id = id,
				Bezeichnung = "Zyl-" + Identification.SocialSecurityNumber(true),
				Laenge1 = Faker.RandomNumber.Next(20, 50),
				Laenge2 = Faker.RandomNumber.Next(25, 60),
				Bestand = bestand.Next(1, 33),
				Ausleihbar = true,
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Zylinder)
			};
			return erg;
		}

		private KeySchliessanlage GetSchliessanlage(String id)
		{
			KeySchliessanlage erg = new KeySchliessanlage
			{
				Id = id,
				Bezeichnung = Faker.Company.Name(),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schliessanlage)
			};
			return erg;
		}

		private KeySchluesselkasten GetSchluesselkasten(String id)
		{
			KeySchluesselkasten erg = new KeySchluesselkasten
			{
				Id = id,
				Bezeichnung = Faker.Company.Name(),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten)
			};
			return erg;
		}

		private KeyTuer GetTuer(String id)
		{
			KeyTuer erg = new KeyTuer
			{
				Id = id,
				Bezeichnung = "T-" + Identification.MedicareBeneficiaryIdentifier(),
				Kurzbezeichnung = Identification.UkPassportNumber(),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Tuer)
			};
			return erg;
		}

		private KeyObjekt GetObjekt(String id)
		{
			KeyObjekt erg = new KeyObjekt
			{
				Id = id,
				Bezeichnung = "Obj-" + Identification.MedicareBeneficiaryIdentifier(),
				Kurzbezeichnung = Identification.UkPassportNumber(),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Objekt)
			};
			return erg;
		}

		private KeyAnlage GetAnlage(String id)
		{
			KeyAnlage erg = new KeyAnlage
			{
				Id = id,
				Bezeichnung = "Geb-" + Identification.MedicareBeneficiaryIdentifier(),
				Kurzbezeichnung = Identification.UkPassportNumber(),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Anlage)
			};
			return erg;
		}

		private KeyLiegenschaft GetLiegenschaft(String id)
		{
			KeyLiegenschaft erg = new KeyLiegenschaft
			{
				Id = id,
				Bezeichnung = Faker.Company.Name(),
				Kurzbezeichnung = Identification.UkPassportNumber(),
				Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Anlage)
			};
			return erg;
		}

		private KeyEntleihe GetEntleiheSchluessel(String artikel, String person)
		{
			// A normal key loan always covers one item and is not permanent.
			KeyEntleihe erg = new KeyEntleihe(AusleihTyp.Schluessel);
			// The id is a new GUID, not an id from the caller. Two calls with the same artikel and
			// person therefore give two separate loans.
			erg.Id = Guid.NewGuid().ToString();
			erg.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.SchluesselEntleihe);
			erg.Anzahl = 1;
			erg.Dauerleihe = false;
			// artikel and person are stored as given; no lookup or check happens here.
			erg.AusgeliehenerArtikel = artikel;
			erg.AusgeliehenAn = person;
			// The loan and return dates use two separate draws from Faker.RandomNumber.Next(365),
			// counted from the local DateTime.Now. For example, draws of 40 and 10 give a loan 40
			// days ago, due back in 10 days.
			erg.AusleihDatum = DateTime.Now.AddDays(-Faker.RandomNumber.Next(365));
			erg.RueckgabeDatum = DateTime.Now.AddDays(Faker.RandomNumber.Next(365));
			return erg;
		}

		private KeyEntleihe GetEntleiheSchluesselDauer(String artikel, String person, Int32 anzahl)
		{
			KeyEntleihe erg = new KeyEntleihe(AusleihTyp.Schluessel);
			erg.Id = Guid.NewGuid().ToString();
			erg.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.SchluesselEntleihe);
			// A permanent key loan takes its count from the caller, and RueckgabeDatum is never
			// set.
			erg.Anzahl = anzahl;
			erg.Dauerleihe = true;
			erg.AusgeliehenerArtikel = artikel;
			erg.AusgeliehenAn = person;
			erg.AusleihDatum = DateTime.Now.AddDays(-Faker.RandomNumber.Next(365));
			return erg;
		}

		private KeyEntleihe GetEntleiheZylinderDauer(String artikel, String person)
		{
			// A permanent cylinder loan uses the Zylinder loan type and barcode mode, always has a
			// count of 1, and has no return date.
			KeyEntleihe erg = new KeyEntleihe(AusleihTyp.Zylinder);
			erg.Id = Guid.NewGuid().ToString();
			erg.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.ZylinderEntleihe);
			erg.Anzahl = 1;
			erg.Dauerleihe = true;
			erg.AusgeliehenerArtikel = artikel;
			erg.AusgeliehenAn = person;
			erg.AusleihDatum = DateTime.Now.AddDays(-Faker.RandomNumber.Next(365));
			return erg;
		}
	}
}
