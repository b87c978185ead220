/*
 * Search predicate for KeySchliessanlageChecked items: an item matches when Bezeichnung,
 * AnlagenNummer or Kundennummer contains the text, ignoring case under the current culture.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms;
using Xceed.Wpf.Toolkit;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchliessanlageChecked : FrmZuordnung
	{
		public FrmListeSchliessanlageChecked()
		{
		}

		#region public override functions
		public override bool FindeSuchbegriff(string suchText, object suchObjekt)
		{
			// An argument that is not a KeySchliessanlageChecked becomes null, and the property
			// access then throws. An empty search text matches every item, because IndexOf returns
			// 0.
			var suchobjekt = suchObjekt as Entitaeten.KeySchliessanlageChecked;
			var ret1 = (suchobjekt.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret2 = (suchobjekt.AnlagenNummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret3 = (suchobjekt.Kundennummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			return ret1 || ret2 || ret3;
		}
		#endregion
	}
}
