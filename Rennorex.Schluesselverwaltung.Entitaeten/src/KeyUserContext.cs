namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System.Collections.ObjectModel;

	/// <summary>
	/// Der Context des angemeldeten Users
	/// </summary>
	public class KeyUserContext {
		/// <summary>
		/// Holds the logged-in user, the user's group rights and the current tenant.
		/// </summary>
		private KeyMandant myCurrentMandant;
		private KeyUser myCurrentUser;
		private ObservableCollection<KeyUserGroup> myGroupRights;

		public ObservableCollection<KeyUserGroup> GroupRights => myGroupRights;

		public KeyUser CurrentUser => myCurrentUser;

		/// <summary>
		/// Liefert oder setzt den aktuellen Mandanten
		/// </summary>
		public KeyMandant CurrentMandant {
			get => myCurrentMandant;
			set => myCurrentMandant = value;
		}

		/// <summary>
		/// Returns the first group whose GroupId matches, or null if none matches or no rights are
		/// set.
		/// </summary>
		public KeyUserGroup FindGroup(string groupid) {
			if (myGroupRights != null) {
				foreach (KeyUserGroup der in myGroupRights) {
					if (der.GroupId == groupid) {
						return der;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="KeyUserContext"/> Klasse.
		/// </summary>
		/// <param name="user">Der aktuelle User</param>
		/// <param name="rights">Die Rechte des Users</param>
		public KeyUserContext(KeyUser user, ObservableCollection<KeyUserGroup> rights) {
			myCurrentUser = user;
			myGroupRights = rights;
			myCurrentMandant = new KeyMandant();
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="KeyUserContext"/> Klasse mit Testwerten.
		/// </summary>
		/// <param name="test">Testparameter</param>
		public KeyUserContext(bool test) {
			// The test constructor ignores its argument and sets a fixed test user, empty rights
			// and the default tenant.
			myCurrentUser = new KeyUser("Peter Tester");
			myGroupRights = new ObservableCollection<KeyUserGroup>();
			myCurrentMandant = new KeyMandant() { MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E" };
		}
	}
}
