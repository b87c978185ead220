/*
 * Decides whether a listed door item matches a search text, using a case-insensitive,
 * culture-aware substring search in its Bezeichnung or its Kurzbezeichnung.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmListeTuerChecked.xaml
    /// </summary>
    public partial class FrmListeTuerChecked : FrmZuordnung
    {
        public FrmListeTuerChecked()
        {

        }

        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            Entitaeten.KeyTuer tmpTuer = (Entitaeten.KeyTuer)(suchObjekt as Entitaeten.KeyTuerChecked);
            // Both lookups run before the result is combined, so both strings must be non-null; an
            // empty suchText gives index 0 and matches every door.
            bool suchTreffer = tmpTuer.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchTreffer2 = tmpTuer.Kurzbezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            return suchTreffer || suchTreffer2;
        }
    }
}
