/*
 * Search predicate for KeyPersonChecked items: a person matches when either address name, the
 * department or the personnel number contains the text, ignoring case.
 */
using System;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListePersonChecked : FrmZuordnung
	{
		#region constructors
		public FrmListePersonChecked()
		{
		}
		#endregion

		#region public override methods
		public override bool FindeSuchbegriff(string suchText, object suchObjekt)
		{
			var suchobjekt = suchObjekt as Entitaeten.KeyPersonChecked;

			// All four lookups run before the results are combined, so a null Adresse or a null
			// field throws. For example, text "12" in Personalnummer "0123" is found at index 1, a
			// match.
			var ret1 = (suchobjekt.Adresse.Name1.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret2 = (suchobjekt.Adresse.Name2.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret3 = (suchobjekt.Abteilung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret4 = (suchobjekt.Personalnummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);

			return ret1 || ret2 || ret3 || ret4;
		}
		#endregion
	}
}
