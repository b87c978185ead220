/*
 * Listing dialog for KeyObjekt entities, with six columns that include the object type and the
 * tags shown through TidyTagsColumnConverter. A double-click on a KeyObjekt stores it as the
 * result and closes.
 */
using System;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;
using System.Windows;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	/// <summary>
	/// Listendialog für Objekte
	/// </summary>
	public class FrmListeObjekte : FrmRelations
	{
		public FrmListeObjekte()
		{
		}

		#region public override functions
		public override void GetDblClickData()
		{
			// Null or any other type keeps the window open.
			if (DblData != null && (DblData is Entitaeten.KeyObjekt))
			{
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override void CreateHeaderColumns()
		{
			// Start from an empty column set, so repeated calls do not duplicate columns.
			DatenListe.Columns.Clear();
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Kurzbezeichnung", MappingName = "Kurzbezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Typ", MappingName = "Typ" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Barcode", MappingName = "Barcode" });
			// The nested column exists only to supply the path "ElementTags" for the display
			// binding.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags", DisplayBinding = new Binding(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags" }.MappingName) { Converter = new TidyTagsColumnConverter() }, AllowSorting = true });
		}
		#endregion
	}
}
