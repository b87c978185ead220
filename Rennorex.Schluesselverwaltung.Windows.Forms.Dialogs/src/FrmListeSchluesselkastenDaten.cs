/*
 * Lets the user pick a SchluesselkastenDaten entry from a two-column grid; a double-click on one
 * sets the return value and closes.
 */
using Syncfusion.UI.Xaml.Grid;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchluesselkastenDaten : FrmRelations
	{

		public FrmListeSchluesselkastenDaten()
		{

		}

		public override void GetDblClickData()
		{
			if (DblData != null && DblData is SchluesselkastenDaten)
			{
				SetRueckgabe();

				Close();
			}
		}

        public override void CreateHeaderColumns()
        {
            DatenListe.Columns.Clear();

            // The column is headed Bezeichnung but maps to Name, and is fixed at 300 wide.
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "Name", Width = 300 });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
        }
    }
}
