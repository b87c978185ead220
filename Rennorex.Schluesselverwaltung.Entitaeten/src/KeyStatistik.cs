namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Zusammenfassung für KeyStatistik
	/// </summary>
	public class KeyStatistik {
		/// <summary>
		/// Label and value pairs for a bar chart. Duplicates are allowed, and the order of
		/// insertion is kept.
		/// </summary>
		private Collection<KeyValuePair<string, long>> daten;
		private string myTitel;

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="KeyStatistik"/> Klasse.
		/// </summary>
		public KeyStatistik() => daten = new Collection<KeyValuePair<string, long>>();

		/// <summary>
		/// Zugriff auf die Daten
		/// </summary>
		public Collection<KeyValuePair<string, long>> BargraphDaten => daten;

		/// <summary>
		/// Liefert oder setzt den Wert für
		/// Titel
		/// </summary>
		public string Titel {
			get => myTitel;
			set => myTitel = value;
		}

		/// <summary>
		/// Hinzufügen von Daten
		/// </summary>
		/// <param name="text">Der Text der Angabe</param>
		/// <param name="wert">Der entsprechende wert</param>
		public void AddDaten(string text, long wert) => daten.Add(new KeyValuePair<string, long>(text, wert));
	}
}
