using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Klasse für die Auflistung der auswählbaren Anlagen.
    /// </summary>
    public class FrmListeAnlageChecked : FrmZuordnung
    {
        /// <summary>
        /// Initializes a new instance of the FrmListeAnlageChecked class.
        /// </summary>
		public FrmListeAnlageChecked()
			: base()
		{}
        /// <summary>
        /// Findets the suchbegriff.
        /// </summary>
        /// <param name="suchText">The such text.</param>
        /// <param name="suchObjekt">The such objekt.</param>
        /// <returns></returns>
        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            // Match if the search text occurs anywhere in Bezeichnung or Kurzbezeichnung, ignoring
            // case by the current culture: "haupt" matches "Hauptgebäude". An empty search text
            // matches every entry.
            KeyAnlage anlage = suchObjekt as KeyAnlageChecked;
            bool beschGefunden = anlage.Bezeichnung.IndexOf(suchText, System.StringComparison.CurrentCultureIgnoreCase) != -1;
			bool kurzBeschGefunden = anlage.Kurzbezeichnung.IndexOf(suchText, System.StringComparison.CurrentCultureIgnoreCase) != -1;
            return beschGefunden || kurzBeschGefunden;
        }
    }
}
