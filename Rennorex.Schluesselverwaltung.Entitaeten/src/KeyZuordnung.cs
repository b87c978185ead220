namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using Liste;
	using MongoDB.Bson.Serialization.Attributes;
	using System;
	using Validation;

	/// <summary>
	/// Die Entitaet Zuordnung, die festlegt wie Schluessel mit Personen
	/// in Beziehung gesetzt werden.
	/// </summary>
	[Serializable]
	public class KeyZuordnung : KeyCompound {
		/// <summary>
		/// Links two ids (left and right). Zuordnung holds a KeyMatrix value as an int.
		/// </summary>
		private const string HistorieFeldLinkerWert = "HistorieFeldLinkerWert";
		private const string HistorieFeldRechterWert = "HistorieFeldRechterWert";
		private const string HistorieFeldZuordnung = "HistorieFeldZuordnung";
		private const string HistorieFeldSuperior = "HistorieFeldSuperior";
		private string myLinkerWert;
		private string myRechterWert;
		private int myZuordnung;
		private string mySuperior;

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public KeyZuordnung() {
			myLinkerWert = string.Empty;
			myRechterWert = string.Empty;
			mySuperior = string.Empty;
			MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
			Version = 1;
			GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
		}

		/// <summary>
		/// Konstruktor mit Vorgabe des Zuordnungstyps
		/// </summary>
		public KeyZuordnung(KeyMatrix matrix) {
			myLinkerWert = string.Empty;
			myRechterWert = string.Empty;
			// The enum is stored as its int value, so renumbering KeyMatrix changes the meaning of
			// saved assignments.
			myZuordnung = (int)matrix;
			mySuperior = string.Empty;
			MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
			Version = 1;
			GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
		}

		/// <summary>
		/// Die Id der linken Komponente
		/// </summary>
		public string LinkerWert {
			get => myLinkerWert;
			set => myLinkerWert = value;
		}

		/// <summary>
		/// Die Id der rechten Komponente
		/// </summary>
		public string RechterWert {
			get => myRechterWert;
			set => myRechterWert = value;
		}

		/// <summary>
		/// Definiert den Typ der Zuordnung, siehe Definition in KeyMatrix
		/// </summary>
		/// <see cref="KeyMatrix"/>
		public int Zuordnung {
			get => myZuordnung;
			set => myZuordnung = value;
		}

		/// <summary>
		/// Eine Positive Zuordnung zwischen linkem und rechtem Wert wird immer in
		/// beide Richtungen ueber Abfragen in KeyDataHandling.Zuordnungen gemacht.
		/// Diese Eigenschaft laesst eine explizite Angabe einer Richtung in der Zuordnung
		/// zu. Siehe KeyMatrix
		/// </summary>
		[BsonDefaultValue("")]
		public string Superior {
			get => mySuperior;
			set => mySuperior = value;
		}

		/// <summary>
		/// Prueft die Werte auf Empty und ersetzt diese gegebenenfalls
		/// durch null.
		/// </summary>
		/// <returns>Die geaenderte Instanz.</returns>
		public KeyZuordnung CheckForEmpty() {
			KeyZuordnung me = this;
			me.LinkerWert = KonvertEmptyString(myLinkerWert);
			me.RechterWert = KonvertEmptyString(myRechterWert);
			// Writes the field directly, which has the same effect as going through the Superior
			// setter.
			mySuperior = KonvertEmptyString(mySuperior);
			return this;
		}

		public bool IsValid() => Validiere().IsValid;

		public override FluentValidation.Results.ValidationResult Validiere() => new KeyZuordnungValidator().Validate(this);

		/// <summary>
		/// Unlike the other Vergleiche methods, there is no null handling here, so a null value
		/// throws. No rotate flag or base-class comparison is used. Returns null when there are no
		/// differences.
		/// </summary>
		public KeyHistorieDataCollection Vergleiche(KeyZuordnung value) {
			KeyHistorieDataCollection bestand = new KeyHistorieDataCollection();

			KeyHistorieData tmp = PropertyHelper.ErzeugeHistorie(myLinkerWert, value.LinkerWert, HistorieFeldLinkerWert);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(myRechterWert, value.RechterWert, HistorieFeldRechterWert);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(myZuordnung, value.Zuordnung, HistorieFeldZuordnung);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(mySuperior, value.Superior, HistorieFeldSuperior);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			return bestand.Count > 0 ? bestand : null;
		}
	}
}
