/*
 * A tag name with an id that notifies bindings when either one changes.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	
	
	public class KeyTagElement : System.ComponentModel.INotifyPropertyChanged {
		private string myTagname;
		
		private string myId;
		
		public KeyTagElement() {
		}
		
		/// <summary>
		/// Only this constructor creates a GUID id; the fields are set directly, so no event fires.
		/// </summary>
		public KeyTagElement(string tag) {
			this.myTagname = tag;
			this.myId = System.Guid.NewGuid().ToString();
		}
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public string TagName {
			get {
				return this.myTagname;
			}
			// Raises PropertyChanged on every assignment, even when the value has not changed.
			set {
				this.myTagname = value;
				this.NotifyPropertyChanged("TagName");
			}
		}
		
		public string Id {
			get {
				return this.myId;
			}
			set {
				this.myId = value;
				this.NotifyPropertyChanged("Id");
			}
		}
		
		private void NotifyPropertyChanged(string info) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
			}
		}
	}
}
