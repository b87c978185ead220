/*
 * Assignment dialog for KeyLiegenschaftChecked items. It closes on a double-click over such an
 * item and matches search text against Bezeichnung or Kurzbezeichnung.
 */
using System;
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeLiegenschaftenChecked : FrmZuordnung
	{
		public FrmListeLiegenschaftenChecked()
		{
		}

		#region public override methods
		public override void DatenListeMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// The cast throws if the clicked source is not a FrameworkElement. The row item is
			// read from the source's DataContext, and any other DataContext does nothing.
			if (((System.Windows.FrameworkElement)e.OriginalSource).DataContext is Entitaeten.KeyLiegenschaftChecked)
			{
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override bool FindeSuchbegriff(string suchText, object suchObjekt)
		{
			var suchobjekt = suchObjekt as Entitaeten.KeyLiegenschaftChecked;

			var ret1 = (suchobjekt.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			var ret2 = (suchobjekt.Kurzbezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1);
			return ret1 || ret2;
		}
		#endregion
	}
}
