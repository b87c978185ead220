namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using Texte;

	/// <summary>
	/// Standardeinstellungen der Schluesselverwaltung
	/// </summary>
	public static class KeyStandardSettings {
		/// <summary>
		/// The fields are private with no setters shown, so the values stay at these defaults
		/// unless changed by reflection or by editing this class.
		/// </summary>
		private static bool myDefaultDauerleiheSchluessel = true;

		/// <summary>
		/// Default-Dauerleihe fuer Schluessel
		/// </summary>
		public static bool DefaultDauerleiheSchluessel => myDefaultDauerleiheSchluessel;

		private static bool myDefaultDauerleiheZylinder = true;

		/// <summary>
		/// Default-Dauerleihe fuer Zylinder
		/// </summary>
		public static bool DefaultDauerleiheZylinder => myDefaultDauerleiheZylinder;

		private static int myMaxBestandSchluessel = KeyMainVorgaben.MaxBestandSchluessel;

		/// <summary>
		/// Maximalbestand von Schluesseln
		/// </summary>
		public static int MaxBestandSchluessel => myMaxBestandSchluessel;

		private static int myMaxBestandZylinder = KeyMainVorgaben.MaxBestandZylinder;

		/// <summary>
		/// Maximalbestand von Zylindern
		/// </summary>
		public static int MaxBestandZylinder => myMaxBestandZylinder;

		private static int myMinBestandSchluessel = KeyMainVorgaben.MinBestandSchluessel;

		/// <summary>
		/// Minimalbestand von Schluesseln
		/// </summary>
		public static int MinBestandSchluessel => myMinBestandSchluessel;

		private static int myMinBestandZylinder = KeyMainVorgaben.MinBestandZylinder;

		/// <summary>
		/// Minimalbestand von Zylindern
		/// </summary>
		public static int MinBestandZylinder => myMinBestandZylinder;

		private static char myStandardExportCsvChar = KeyMainVorgaben.ImportExportCsvChar;

		/// <summary>
		/// Standardwert fuer Exportzeichen
		/// </summary>
		public static char StandardExportCsvChar => myStandardExportCsvChar;

		private static char myStandardImportCsvChar = KeyMainVorgaben.ImportExportCsvChar;

		/// <summary>
		/// Standardwert fuer Importzeichen
		/// </summary>
		public static char StandardImportCsvChar => myStandardImportCsvChar;

		private static int myStandardLeihAnzahlSchluessel = 1;

		/// <summary>
		/// Standardwert fuer Anzahl von Schluesseln, die beim Erstellen eines neuen Vorgangs vorgegeben wird.
		/// </summary>
		public static int StandardLeihAnzahlSchluessel => myStandardLeihAnzahlSchluessel;

		private static int myStandardLeihAnzahlZylinder = 1;

		/// <summary>
		/// Standardwert fuer Anzahl von Zylindern, die beim Erstellen eines neuen Vorgangs vorgegeben wird.
		/// </summary>
		public static int StandardLeihAnzahlZylinder => myStandardLeihAnzahlZylinder;

		private static int myStandardLeihfristSchluessel = KeyMainVorgaben.StandardLeihfristSchluessel;

		/// <summary>
		/// Standardwert fuer Anzahl der Tage fuer Schluesselausleihe
		/// </summary>
		public static int StandardLeihfristSchluessel => myStandardLeihfristSchluessel;

		private static int myStandardLeihfristZylinder = KeyMainVorgaben.StandardLeihfristZylinder;

		/// <summary>
		/// Standardwert fuer Anzahl der Tage fuer Zylinderausleihe
		/// </summary>
		public static int StandardLeihfristZylinder => myStandardLeihfristZylinder;

		private static string myTemplateFolder = KeyMainVorgaben.TemplateFolder;

		/// <summary>
		/// Ort fuer Templates
		/// </summary>
		public static string StandardTemplateFolder => myTemplateFolder;

		private static bool myUseBuiltinDataSystem = KeyMainVorgaben.UseBuiltInDataSystem;

		/// <summary>
		/// Zugriff auf die Flage BuiltInDataSystem
		/// </summary>
		public static bool UseBuiltinDataSystem => myUseBuiltinDataSystem;

		/// <summary>
		/// Validierung der eingelesenen Parameter
		/// </summary>
		/// <returns>Fehlercode</returns>
		public static StandardVorgabenFehlercode Validate() {
			// Checks run in a fixed order and return only the first failing rule. Minimums must be
			// at least 0.
			if (myMinBestandSchluessel < 0) {
				return StandardVorgabenFehlercode.MinKeyBelowZero;
			}
			if (myMinBestandZylinder < 0) {
				return StandardVorgabenFehlercode.MinCylBelowZero;
			}
			// Maximum must be strictly above minimum. Equal values fail as well, for example min 5
			// and max 5.
			if (myMaxBestandSchluessel <= myMinBestandSchluessel) {
				return StandardVorgabenFehlercode.MaxKeyEqualsMinKey;
			}
			if (myMaxBestandZylinder <= myMinBestandZylinder) {
				return StandardVorgabenFehlercode.MaxCylEqualsMinCyl;
			}
			// The default loan count must be between 1 and the maximum stock, inclusive.
			if (myStandardLeihAnzahlSchluessel < 1) {
				return StandardVorgabenFehlercode.StandardKeyBelowOne;
			}
			if (myStandardLeihAnzahlZylinder < 1) {
				return StandardVorgabenFehlercode.StandardCylBelowOne;
			}
			if (myStandardLeihAnzahlSchluessel > myMaxBestandSchluessel) {
				return StandardVorgabenFehlercode.StandardKeyBeyondMax;
			}
			if (myStandardLeihAnzahlZylinder > myMaxBestandZylinder) {
				return StandardVorgabenFehlercode.StandardCylBeyondMax;
			}
			// Loan periods are in days and must be at least 1.
			if (myStandardLeihfristSchluessel < 1) {
				return StandardVorgabenFehlercode.StandardLeiheKeyBelowOne;
			}
			return myStandardLeihfristZylinder < 1 ? StandardVorgabenFehlercode.StandardLeiheCylBelowOne : StandardVorgabenFehlercode.None;
		}
	}
}
