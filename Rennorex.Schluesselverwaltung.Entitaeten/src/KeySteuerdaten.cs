/*
 * A field entry with position values, a default text and a file name, comparable by Feldname so
 * that collections of it can be sorted.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	using System;
	
	
	public class KeySteuerdaten : IComparable {
		/// <summary>
		/// Compares ordinally, so "Z" comes before "a"; obj must be a KeySteuerdaten, or the cast
		/// throws.
		/// </summary>
		public virtual int CompareTo(object obj) {
			KeySteuerdaten sd = this;
			KeySteuerdaten o = ((KeySteuerdaten)(obj));
			return string.Compare(sd.Feldname, o.Feldname, StringComparison.Ordinal);
		}
		
		public string Id {
			get;
			set;
		}
		
		public string Feldname {
			get;
			set;
		}
		
		public string StartX {
			get;
			set;
		}
		
		public int StartY {
			get;
			set;
		}
		
		public int EndeY {
			get;
			set;
		}
		
		public string Standard {
			get;
			set;
		}
		
		public string FileName {
			get;
			set;
		}
		
		public KeySteuerdaten() {
		}
		
		public bool TitleIsError {
			get;
			set;
		}
		
		/// <summary>
		/// Only this constructor creates a GUID Id; Feldname is left unset.
		/// </summary>
		public KeySteuerdaten(string startx, int starty, int endey, string standard) {
			this.Id = System.Guid.NewGuid().ToString();
			this.StartX = startx;
			this.StartY = starty;
			this.EndeY = endey;
			this.Standard = standard;
		}
	}
}
