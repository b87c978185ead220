/*
 * Lets the user pick a KeySchluessel from a grid showing name, number, stamping, stock, barcode
 * and tags. A double-click on a key row sets the return value through SetRueckgabe and closes the
 * dialog.
 */
using System;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchluessel : FrmRelations
	{

		public FrmListeSchluessel()
		{

		}

		public override void GetDblClickData()
		{
			// Rows of any other type are ignored. The order matters: SetRueckgabe must run before
			// Close so the result exists when the dialog ends.
			if (DblData != null && DblData is KeySchluessel)
			{
				SetRueckgabe();

				Close();
			}
		}

        public override void CreateHeaderColumns()
        {
            DatenListe.Columns.Clear();

            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Nummer", MappingName = "Nummer" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Prägung", MappingName = "Praegung" });
            // NumberDecimalDigits = 0 makes a stock of 3 show as 3 rather than with decimal
            // places.
            DatenListe.Columns.Add(new GridNumericColumn() { HeaderText = "Bestand", MappingName = "Bestand", NumberDecimalDigits = 0 });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "Barcode" });


            // ELementTags
            var cTags = new GridTextColumn() { HeaderText = "Tags", MappingName = "ElementTags" };
            // Only the displayed text is converted; the column still maps to ElementTags itself.
            cTags.DisplayBinding = new Binding(cTags.MappingName) { Converter = new Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter.TidyTagsColumnConverter() };
            
            DatenListe.Columns.Add(cTags);
        }
	}
}
