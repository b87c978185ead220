namespace Rennorex.Schluesselverwaltung.Mongo
{
	/// <summary>
	/// Fehlercodes beim Schreiben und Lesen der Sicherungsarchive (Collection2Json);
	/// sie liegen außerhalb der Datenbankbereiche und werden mit Code und Meldung angezeigt
	/// </summary>
	public enum KeyErrorTexte
	{
		/// <summary>
		/// Pfad oder Name der Datei ist ungültig oder zu lang
		/// </summary>
		ERR_GROESSE_UEBERSCHRITTEN = 1,

		/// <summary>
		/// Das Dateiformat wird nicht unterstützt
		/// </summary>
		ERR_FORMAT_NICHT_ERLAUBT,

		/// <summary>
		/// Keine Berechtigung für die Datei
		/// </summary>
		ERR_DATEI_IST_GESCHUETZT,

		/// <summary>
		/// Die Datei wurde nicht gefunden
		/// </summary>
		ERR_DATEI_NICHT_GEFUNDEN,

		/// <summary>
		/// Ein- oder Ausgabefehler in der Datei
		/// </summary>
		ERR_I_O_IN_DATEI,

		/// <summary>
		/// Sonstiger Fehler beim Zugriff auf die Datei
		/// </summary>
		ERR_DATEIEN_EXCEPTION,

		/// <summary>
		/// Das Sicherungsarchiv enthält keine version.yml
		/// </summary>
		ERR_NOSNAPSHOTVERSIONFILEEXCEPTION,

		/// <summary>
		/// Ungültiges Argument beim Lesen oder Schreiben eines Archiveintrags
		/// </summary>
		ERR_ARGUMENTEXCEPTION,

		/// <summary>
		/// Nicht unterstützter Vorgang beim Lesen oder Schreiben eines Archiveintrags
		/// </summary>
		ERR_NOTSUPPORTEDEXCEPTION
	}
}
