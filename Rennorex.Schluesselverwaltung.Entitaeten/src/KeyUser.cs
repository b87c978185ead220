namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using Liste;
	using MongoDB.Bson;
	using MongoDB.Bson.Serialization.Attributes;
	using System;

	/// <summary>
	/// User with login name, id, e-mail and tenant; rights come from RightsCompound.
	/// </summary>
	public class KeyUser : RightsCompound {
		private const string HistorieFeldActive = "HistorieFeldAktiv";
		private const string HistorieFeldUserId = "HistorieFeldUserId";
		private const string HistorieFeldUserName = "HistorieFeldUserName";
		private const string HistorieFeldMandantId = "HistorieFeldMandantId";
		private const string HistorieFeldeMail = "HistorieFeldEMail";
		private const string HistorieFeldSyncid = "HistorieFeldSyncid";

		/// <summary>
		/// Konstruktor fuer ein neuen User
		/// </summary>
		/// <param name="username">Der Username fuer die Anmeldung</param>
		public KeyUser(string username) {
			Active = true;
			// A new user always gets a fresh GUID as id.
			UserId = Guid.NewGuid().ToString();
			UserName = username;
			Email = string.Empty;
			SyncId = string.Empty;
			MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
		}

		/// <summary>
		/// Konstruktor fuer ein neuen User
		/// </summary>
		/// <param name="username">Der Username fuer die Anmeldung</param>
		/// <param name="userid">Die UserId</param>
		public KeyUser(string username, string userid) {
			// This constructor leaves Email and SyncId unset, so they can be null, unlike in the
			// other two constructors.
			Active = true;
			UserId = userid;
			UserName = username;
			MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
		}

		/// <summary>
		/// für BSon-Wandlung benötigt.
		/// </summary>
		public KeyUser() {
			Active = true;
			UserId = string.Empty;
			UserName = string.Empty;
			Email = string.Empty;
			SyncId = string.Empty;
			MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
		}

		/// <summary>
		/// Der Vergleichswert
		/// </summary>
		/// <param name="obj">Das andere Objekt</param>
		/// <returns>Das Ergebnis des Vergleichs</returns>
		public int CompareTo(object obj) {
			// Orders users by name with an ordinal comparison, so case and culture rules are not
			// applied. obj must be a KeyUser, or the cast throws.
			KeyUser other = (KeyUser)obj;
			return string.Compare(this.UserName, other.UserName, StringComparison.Ordinal);
		}

		/// <summary>
		/// Der eindeutige User-Id
		/// </summary>
		public string UserId { get; private set; }

		/// <summary>
		/// Der User-Name
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Setzen von UserId
		/// </summary>
		/// <param name="id">Neue Id</param>
		public void SetUserId(string id) => UserId = id;

		/// <summary>
		/// Die EMail-Adresse des Users
		/// </summary>
		[BsonDefaultValue("")]
		public string Email { get; set; }

		/// <summary>
		/// Prüft die Werte auf Empty und ersetzt diese gegebenenfalls
		/// </summary>
		/// <returns>Die geänderte Instanz</returns>
		public KeyUser CheckForEmpty() => this;

		public BsonDocument ToBson() {
			BsonDocument result = new BsonDocument();
			_ = result.Add("Active", Active ? "Ja" : "Nein");
			// The "UserId" field is filled from GroupId, not UserId.
			_ = result.Add("UserId", GroupId ?? string.Empty);
			_ = result.Add("UserName", UserName ?? string.Empty);
			_ = result.Add("EMail", Email ?? string.Empty);
			_ = result.Add("MandantId", MandantId ?? string.Empty);
			_ = result.Add("SyncId", SyncId ?? string.Empty);
			return result;
		}

		/// <summary>
		/// A null value is compared as inactive for Active and as "-" for text fields. Returns null
		/// when nothing differs.
		/// </summary>
		public KeyHistorieDataCollection Vergleiche(KeyUser value, bool rotate) {
			KeyHistorieDataCollection bestand = new KeyHistorieDataCollection();
			KeyHistorieData tmp = PropertyHelper.ErzeugeHistorie(Active, value != null && value.Active, HistorieFeldActive, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(Email, value == null ? "-" : value.Email, HistorieFeldeMail, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			// The user history entry compares GroupId, not UserId.
			tmp = PropertyHelper.ErzeugeHistorie(GroupId, value == null ? "-" : value.GroupId, HistorieFeldUserId, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(UserName, value == null ? "-" : value.UserName, HistorieFeldUserName, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(MandantId, value == null ? "-" : value.MandantId, HistorieFeldMandantId, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			tmp = PropertyHelper.ErzeugeHistorie(SyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncid, rotate);
			if (tmp != null) {
				bestand.Add(tmp);
			}

			KeyHistorieDataCollection tmpColl = PropertyHelper.VergleicheCompound(this, value, rotate);
			bestand = PropertyHelper.AddToCollection(bestand, tmpColl);

			// Program rights are compared as a BSON document, with entries prefixed "Prg_". An
			// empty document stands in when value is null.
			tmpColl = PropertyHelper.VergleicheBsonString(ProgramRights, value == null ? new BsonDocument() : value.ProgramRights, rotate, "Prg_");
			bestand = PropertyHelper.AddToCollection(bestand, tmpColl);
			return bestand.Count > 0 ? bestand : null;
		}
	}
}
