/*
 * Decides whether a listed cylinder item matches a search text, using a case-insensitive,
 * culture-aware substring search in its Bezeichnung or its Typ.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmListeZylinderChecked.xaml
    /// </summary>
    public partial class FrmListeZylinderChecked : FrmZuordnung
    {
        public FrmListeZylinderChecked()
        {
        }
        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            Entitaeten.KeyZylinder tmpZylinder = (Entitaeten.KeyZylinder)(suchObjekt as Entitaeten.KeyZylinderChecked);
            // Both lookups run before the result is combined, so Bezeichnung and Typ must both be
            // non-null. For example, suchText "ab" matches Typ "AB-12" at index 0.
            bool suchTreffer = tmpZylinder.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchTreffer2 = tmpZylinder.Typ.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            return suchTreffer || suchTreffer2;
        }
    }
}
