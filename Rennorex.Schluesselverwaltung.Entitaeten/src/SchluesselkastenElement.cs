/*
 * View model for one hook of a key box, holding the key's number, stamping, count and lendability,
 * plus ids that link it to the key and the box. Setters raise PropertyChanged only when the value
 * actually changes. Two read-only flags are derived from the stored values.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	public class SchluesselkastenElement : System.ComponentModel.INotifyPropertyChanged {
		private string _nummer;
		
		private string _praegung;
		
		private int _anzahl;
		
		private bool _ausleihbar;
		
		private string _id;
		
		private int _hakennummer;
		
		private string _schluesselid;
		
		private string _schluesselkastenid;
		
		private KeySchluesselkasten _myKasten;
		
		/// <summary>
		/// An untyped payload that this class itself never reads.
		/// </summary>
		public object Data {
			get;
			set;
		}
		
		public string Nummer {
			get {
				return this._nummer;
			}
			set {
				if ((this._nummer != value)) {
					this._nummer = value;
					this.OnPropertyChanged("Nummer");
				}
			}
		}
		
		public string SchluesselId {
			get {
				return this._schluesselid;
			}
			set {
				if ((this._schluesselid != value)) {
					this._schluesselid = value;
					this.OnPropertyChanged("SchluesselId");
				}
			}
		}
		
		public string SchluesselkastenId {
			get {
				return this._schluesselkastenid;
			}
			set {
				if ((this._schluesselkastenid != value)) {
					this._schluesselkastenid = value;
					this.OnPropertyChanged("SchluesselkastenId");
				}
			}
		}
		
		public string Id {
			get {
				return this._id;
			}
			set {
				if ((this._id != value)) {
					this._id = value;
					this.OnPropertyChanged("ID");
				}
			}
		}
		
		public bool Ausleihbar {
			get {
				return this._ausleihbar;
			}
			set {
				if ((this._ausleihbar != value)) {
					this._ausleihbar = value;
					this.OnPropertyChanged("Ausleihbar");
				}
			}
		}
		
		/// <summary>
		/// True when Anzahl is 0 or below, or when the key cannot be lent; for example, Anzahl 2
		/// with Ausleihbar false gives true. It raises no PropertyChanged of its own, so bindings
		/// see a new value only when they refresh.
		/// </summary>
		public bool Hintergrund {
			get {
				if ((this._anzahl <= 0)) {
					return true;
				}
				if ((this._ausleihbar == false)) {
					return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// True for a null or empty Nummer; this flag is not announced through PropertyChanged
		/// either.
		/// </summary>
		public bool HakenLeer {
			get {
				if (string.IsNullOrEmpty(this.Nummer)) {
					return true;
				}
				return false;
			}
		}
		
		public string Praegung {
			get {
				return this._praegung;
			}
			set {
				if ((this._praegung != value)) {
					this._praegung = value;
					this.OnPropertyChanged("Praegung");
				}
			}
		}
		
		public int Anzahl {
			get {
				return this._anzahl;
			}
			set {
				if ((this._anzahl != value)) {
					this._anzahl = value;
					this.OnPropertyChanged("Anzahl");
				}
			}
		}
		
		public KeySchluesselkasten Kasten {
			get {
				return this._myKasten;
			}
			set {
				if ((this._myKasten != value)) {
					this._myKasten = value;
					this.OnPropertyChanged("Kasten");
				}
			}
		}
		
		public int HakenNummer {
			get {
				return this._hakennummer;
			}
			set {
				if ((this._hakennummer != value)) {
					this._hakennummer = value;
					this.OnPropertyChanged("HakenNummer");
				}
			}
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void OnPropertyChanged(string name) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
			}
		}
		
		/// <summary>
		/// Values go through the setters, but no handler can be attached yet, so no events fire.
		/// The default constructor leaves Id empty and HakenNummer at 0, while the Platz
		/// constructors generate a GUID Id and store the hook number.
		/// </summary>
		public SchluesselkastenElement() {
			this.Anzahl = 0;
			this.Id = string.Empty;
			this.Nummer = string.Empty;
			this.Praegung = string.Empty;
			this.Ausleihbar = false;
			this.Kasten = new KeySchluesselkasten();
		}
		
		public SchluesselkastenElement(int Platz) {
			this.Anzahl = 0;
			this.Id = System.Guid.NewGuid().ToString();
			this.Nummer = string.Empty;
			this.Praegung = string.Empty;
			this.Ausleihbar = false;
			this.HakenNummer = Platz;
			this.Kasten = new KeySchluesselkasten();
		}
		
		/// <summary>
		/// Uses the given box instead of creating a new KeySchluesselkasten.
		/// </summary>
		public SchluesselkastenElement(int Platz, KeySchluesselkasten kasten) {
			this.Anzahl = 0;
			this.Id = System.Guid.NewGuid().ToString();
			this.Nummer = string.Empty;
			this.Praegung = string.Empty;
			this.Ausleihbar = false;
			this.HakenNummer = Platz;
			this.Kasten = kasten;
		}
	}
}
