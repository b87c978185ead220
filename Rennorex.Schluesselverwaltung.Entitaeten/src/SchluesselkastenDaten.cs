/*
 * Layout settings for a key box: hooks per row, rows and pages, page size, start position, hook
 * size, spacing and hook numbering.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten {
	public class SchluesselkastenDaten {
		public string Id {
			get;
			set;
		}
		
		public string Name {
			get;
			set;
		}
		
		public string Bemerkung {
			get;
			set;
		}
		
		public int HakenProReihe {
			get;
			set;
		}
		
		public int ReihenProSeite {
			get;
			set;
		}
		
		public int AnzahlSeiten {
			get;
			set;
		}
		
		public int SeitenHoehe {
			get;
			set;
		}
		
		public int SeitenBreite {
			get;
			set;
		}
		
		public int StartX {
			get;
			set;
		}
		
		public int StartY {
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
		
		public int SpaceBetweenX {
			get;
			set;
		}
		
		public int SpaceBetweenY {
			get;
			set;
		}
		
		public int ErsteHakenNummer {
			get;
			set;
		}
		
		public int HakenErhoehen {
			get;
			set;
		}
		
		public bool MehrereSeiten {
			get;
			set;
		}
		
		/// <summary>
		/// Each instance gets a new GUID Id. The defaults describe one page of 10 hooks per row in
		/// 5 rows, so 10 × 5 = 50 hooks. ErsteHakenNummer and HakenErhoehen are both 1, and
		/// MehrereSeiten stays false.
		/// </summary>
		public SchluesselkastenDaten() {
			this.Id = System.Guid.NewGuid().ToString();
			this.Name = " Schlüsselkasten generisch 50 Haken";
			this.HakenProReihe = 10;
			this.ReihenProSeite = 5;
			this.AnzahlSeiten = 1;
			this.SeitenHoehe = 900;
			this.SeitenBreite = 1280;
			this.StartX = 100;
			this.StartY = 100;
			this.UnitHeight = 150;
			this.UnitWidth = 100;
			this.SpaceBetweenX = 20;
			this.SpaceBetweenY = 20;
			this.ErsteHakenNummer = 1;
			this.HakenErhoehen = 1;
			this.MehrereSeiten = false;
		}
	}
}
