/*
 * Lets the user pick keys from a list of KeySchluesselExtended rows, but returns plain keys.
 * SetRueckgabe is overridden to gather every selected row, and GetDblClickData calls it before
 * Close, so a double-click returns the whole selection.
 */
using System;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class FrmListeSchluesselExtended : FrmRelations
    {

        public FrmListeSchluesselExtended()
        {

        }

        /// <summary>
        /// Builds the result from the grid's selected items rather than from the double-clicked row
        /// alone.
        /// </summary>
        public override void SetRueckgabe()
        {
            KeySchluesselCollection liste;

            liste = new KeySchluesselCollection();

            // Each selected item must be a KeySchluesselExtended, since the foreach cast throws on
            // any other type. Only its Schluessel is added: two selected rows give a collection of
            // two keys, and an empty selection gives an empty collection.
            foreach (KeySchluesselExtended se in DatenListe.SelectedItems)
            {
                liste.Add(se.Schluessel);
            }

            Rueckgabe = liste;
        }

        public override void GetDblClickData()
		{
			if (DblData != null && DblData is KeySchluesselExtended)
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
            // No NumberDecimalDigits is set here, so Bestand uses the column's default number
            // format.
            DatenListe.Columns.Add(new GridNumericColumn() { HeaderText = "Bestand", MappingName = "Bestand" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "Barcode" ,IsHidden=false});


            // ELementTags
            var cTags = new GridTextColumn() { HeaderText = "Tags", MappingName = "ElementTags" };
            cTags.DisplayBinding = new Binding(cTags.MappingName) { Converter = new Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter.TidyTagsColumnConverter() };

            DatenListe.Columns.Add(cTags);
        }
	}
}
