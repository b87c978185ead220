namespace Rennorex.Schluesselverwaltung.Mongo
{
	/// <summary>
	/// mit dieser Klasse werden die Basisdaten zur Datenbank verwaltet
	/// </summary>
	public class ConfigDatabase
	{
		/// <summary>
		/// IP-Adresse des Datenbank-Servers
		/// </summary>
		public string TxtIpAdresse { get; set; }

		/// <summary>
		/// Port über den der DB-Zugriff erfolgt
		/// </summary>
		public int IntPort { get; set; }

		/// <summary>
		/// Benutzername, der für den Datenbankzugriff verwendet wird
		/// </summary>
		public string TxtUsername { get; set; }

		/// <summary>
		/// Passwort des Datenbankbenutzers
		/// </summary>
		public string TxtUserPassword { get; set; }

		/// <summary>
		/// Name der Datenbank auf dem Server
		/// </summary>
		public string TxtDatabaseName { get; set; }

		/// <summary>
		/// Pfad/Datei des Zertifikats
		/// </summary>
		public string TxtClientcertificate { get; set; }

		/// <summary>
		/// URL <new Url(....)> die Verbindung zum DatenbankServer zu überprüfen
		/// Format der URL
		/// mongodb://[username:password@]host1[:port1]]
		/// </summary>
		public string TxtUrl { get; set; }

		/// <summary>
		/// Schalter "LOCAL": lokale MongoDb, "USER": Datenbank mit User/PW, "CERT": Datenbank mit Zertifikat
		/// </summary>
		public string TxtModus { get; set; }

		public ConfigDatabase()
		{
			this.TxtIpAdresse = "localhost";
			this.IntPort = 27017;
			this.TxtUsername = "";
			this.TxtUserPassword = "";
			this.TxtDatabaseName = "schluesselverwaltung5";
			this.TxtClientcertificate = "clientcert.pfx";
			this.TxtUrl = string.Empty;
			this.TxtModus = "IPSERVER";
		}
	}
}
