/*
 * Search predicate for KeyLageplanChecked rows: an item matches when its Bezeichnung contains the
 * search text, ignoring case under the current culture.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeLageplanChecked : FrmZuordnung
	{
		#region constructors
		public FrmListeLageplanChecked()
		{
		}
		#endregion

		#region public override methods
		public override bool FindeSuchbegriff(string suchText, object suchObjekt)
		{
			var suchobjekt = suchObjekt as Entitaeten.KeyLageplanChecked;

			return (suchobjekt.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
		}
		#endregion
	}
}
