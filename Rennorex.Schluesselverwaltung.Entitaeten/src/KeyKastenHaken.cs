/*
 * Plain data for one hook of a key box: the box and key it belongs to, its number and id, its unit
 * size, its offset and a template text.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	public class KeyKastenHaken : KeyCompound {
		public string IdSchluesselkasten {
			get;
			set;
		}
		
		public int UnitHeight {
			get;
			set;
		}
		
		public int UnitWidth {
			get;
			set;
		}
		
		public int OffsetX {
			get;
			set;
		}
		
		public int OffsetY {
			get;
			set;
		}
		
		public int HakenNummer {
			get;
			set;
		}
		
		public string HakenId {
			get;
			set;
		}
		
		public string SchluesselId {
			get;
			set;
		}
		
		public string Template {
			get;
			set;
		}
		
		public KeyKastenHaken() {
		}
	}
}
