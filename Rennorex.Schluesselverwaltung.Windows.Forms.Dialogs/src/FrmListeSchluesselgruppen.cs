/*
 * Lets the user pick a KeySchluesselgruppe; a double-click on one sets the return value and
 * closes, and the columns keep the inherited setup.
 */
using Syncfusion.UI.Xaml.Grid;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchluesselgruppen : FrmRelations
	{

		public FrmListeSchluesselgruppen()
		{

		}

		public override void GetDblClickData()
		{
			if (DblData != null && DblData is KeySchluesselgruppe)
			{
				SetRueckgabe();

				Close();
			}
		}
	}
}
