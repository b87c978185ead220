using System;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	/// <summary>
	/// Versionsinformation einer Datensicherung (version.yml im Sicherungsarchiv)
	/// </summary>
	public class SnapshotCollectionInfo
	{
		/// <summary>
		/// Beschreibung der Sicherung
		/// </summary>
		public string InfoText { get; set; }

		/// <summary>
		/// Zeitpunkt der Erstellung
		/// </summary>
		public DateTime CreationDate { get; set; }

		/// <summary>
		/// Benutzer, der die Sicherung erstellt hat
		/// </summary>
		public string Creator { get; set; }

		/// <summary>
		/// Programmversion bei der Erstellung
		/// </summary>
		public string ProgVersion { get; set; }
	}
}
