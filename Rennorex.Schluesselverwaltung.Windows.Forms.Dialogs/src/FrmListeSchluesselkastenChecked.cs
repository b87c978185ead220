/*
 * Search filter for KeySchluesselkastenChecked rows in an assignment dialog.
 */
using System;
using Syncfusion.UI.Xaml.Grid;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class FrmListeSchluesselkastenChecked : FrmZuordnung
    {

        public FrmListeSchluesselkastenChecked()
        {

        }

        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            // Matches case-insensitively on Bezeichnung only: "kast" matches "Hauptkasten".
            return (suchObjekt as KeySchluesselkastenChecked).Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
        }
    }
}
