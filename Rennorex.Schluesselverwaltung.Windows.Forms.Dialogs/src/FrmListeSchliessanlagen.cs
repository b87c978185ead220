/*
 * Lets the user pick a KeySchliessanlage from a grid: CreateHeaderColumns sets up the visible
 * columns, and GetDblClickData finishes the dialog when such a row is double-clicked, by calling
 * the inherited SetRueckgabe and then Close.
 */
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Helpers;
using System;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchliessanlagen : FrmRelations
	{

		public FrmListeSchliessanlagen()
		{

		}

		public override void GetDblClickData()
		{
			// A double-click on any other kind of row, or on none, leaves the dialog open.
			// SetRueckgabe runs before Close, so whatever it sets is in place once the dialog
			// ends.
			if (DblData != null && DblData is KeySchliessanlage)
			{
				SetRueckgabe();

				Close();
			}
		}
        public override void CreateHeaderColumns()
        {
            // Clearing first lets repeated calls rebuild the same columns instead of adding
            // duplicates.
            DatenListe.Columns.Clear();

            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Kundennummer", MappingName = "Kundennummer" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Anlagennummer", MappingName = "AnlagenNummer" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "Barcode" });

            // ELementTags
            var cTags = new GridTextColumn() { HeaderText = "Tags", MappingName = "ElementTags" };
            // The cell text goes through TidyTagsColumnConverter, while MappingName still names
            // the raw ElementTags property.
            cTags.DisplayBinding = new System.Windows.Data.Binding(cTags.MappingName) { Converter = new Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter.TidyTagsColumnConverter() };
            DatenListe.Columns.Add(cTags);
        }
	}
}
