/*
 * Search predicate for KeyObjektChecked items: an item matches when Bezeichnung or Kurzbezeichnung
 * contains the text, ignoring case.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeObjektChecked : FrmZuordnung
	{
		#region constructors
		public FrmListeObjektChecked()
		{
		}
		#endregion

		#region public override methods
		public override bool FindeSuchbegriff(string suchText, object suchObjekt)
		{
			var suchobjekt = suchObjekt as Entitaeten.KeyObjektChecked;

			// Both lookups run before the ||, so a null in either field throws even when the other
			// one matches.
			var ret1 = (suchobjekt.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret2 = (suchobjekt.Kurzbezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			return ret1 || ret2;
		}
		#endregion
	}
}
