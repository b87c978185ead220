namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	/// <summary>
	/// Enthaelt Informationen zu Rueckgaben von Schluesseln
	/// </summary>
	[Serializable]
	public class KeySchluesselRueckgabe : KeyRueckgabe {
		/// <summary>
		/// Both related objects are created in the constructor and run through CheckForEmpty, so
		/// ToDictionary can use them without a null check unless a caller later sets null.
		/// </summary>
		private KeyPerson myBetroffenePerson;
		private KeySchluessel myBetroffenerSchluessel;

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public KeySchluesselRueckgabe()
			: base() => (myBetroffenerSchluessel, myBetroffenePerson) = (GetKeySchluessel(), GetKeyPerson());

		/// <summary>
		/// Zugriff auf die betroffene Person
		/// </summary>
		public KeyPerson BetroffenePerson {
			get => myBetroffenePerson;
			set => myBetroffenePerson = value;
		}

		/// <summary>
		/// Zugriff auf den betroffenen Schluessel
		/// </summary>
		public KeySchluessel BetroffenerSchluessel {
			get => myBetroffenerSchluessel;
			set => myBetroffenerSchluessel = value;
		}

		/// <summary>
		/// Die Inhalte als Dictionary ausgeben fuer ToTexte
		/// </summary>
		/// <returns>Dictionary der Daten</returns>
		public override Dictionary<string, string> ToDictionary() => DictionaryHelper.Add(
			DictionaryHelper.Add(new Dictionary<string, string> {
					{ "tmplSchluesselRueckgabeAnzahl", Anzahl.ToString(CultureInfo.CurrentCulture) },
					{ "tmplSchluesselRueckgabeAusleihDatum", AusleihDatum.ToShortDateString() },
					{ "tmplSchluesselRueckgabeBemerkung", Bemerkung },
					{ "tmplSchluesselRueckgabeRueckgabeDatum", RueckgabeDatum.ToShortDateString() },
				},
				myBetroffenerSchluessel.ToDictionary()),
			myBetroffenePerson.ToDictionary());

		/// <summary>
		/// Erstellt einen gefuellte Instanz einer KeyPerson
		/// </summary>
		/// <returns>Eine gefuellte KeyPerson-Instanz</returns>
		private static KeyPerson GetKeyPerson() {
			// The new person is returned after CheckForEmpty, so empty fields are already
			// converted.
			KeyPerson result = new KeyPerson();
			return result.CheckForEmpty();
		}

		/// <summary>
		/// Erstellt eine gefuellte Instanz eines KeySchluessel
		/// </summary>
		/// <returns>Der KeySchluessel mit Inhalt</returns>
		private static KeySchluessel GetKeySchluessel() {
			KeySchluessel result = new KeySchluessel();
			return result.CheckForEmpty();
		}
	}
}
