/*
 * Search filter for a list of KeySchluesselChecked rows, shown in an assignment dialog derived
 * from FrmZuordnung.
 */
using System;
using Syncfusion.UI.Xaml.Grid;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class FrmListeSchluesselChecked : FrmZuordnung
    {

        public FrmListeSchluesselChecked()
        {

        }

        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            KeySchluessel daten;
            bool found;

            // The as cast yields a KeySchluesselChecked held as KeySchluessel. A row matches when
            // the text occurs in Bezeichnung, Nummer or Praegung, ignoring case under the current
            // culture; "schr" matches Bezeichnung "Schrank". The single | evaluates all three
            // checks.
            daten = suchObjekt as KeySchluesselChecked;
            found = daten.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            found = found | daten.Nummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            found = found | daten.Praegung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;

            return found;
        }

    }
}
