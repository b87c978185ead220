/*
 * Lets the user pick a KeySchluesselkasten from a grid of name, remark, barcode and tags. A
 * double-click on such a row calls SetRueckgabe and then closes the dialog.
 */
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchluesselkasten : FrmRelations
	{

		public FrmListeSchluesselkasten()
		{

		}
        public override void CreateHeaderColumns()
        {
            // Clearing first keeps repeated calls from stacking duplicate columns.
            DatenListe.Columns.Clear();

            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "Barcode" });

            // ELementTags
            var cTags = new GridTextColumn() { HeaderText = "Tags", MappingName = "ElementTags" };
            // The converter only changes the shown text, not the mapped ElementTags value.
            cTags.DisplayBinding = new System.Windows.Data.Binding(cTags.MappingName) { Converter = new Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter.TidyTagsColumnConverter() };
            DatenListe.Columns.Add(cTags);
        }

        public override void GetDblClickData()
		{
			// Other row types are ignored; SetRueckgabe must precede Close.
			if (DblData != null && DblData is KeySchluesselkasten)
			{
				SetRueckgabe();

				Close();
			}
		}
	}
}
