/*
 * Dialog listing KeyLageplan entities with description, remark, barcode and tag columns.
 * Double-clicking a KeyLageplan stores it as the result and closes the window.
 */
using System;

using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;

using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;


namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeLageplan : FrmRelations
	{
		#region constructors
		public FrmListeLageplan()
		{
		}
		#endregion

		#region public override functions
		public override void GetDblClickData()
		{
			// Null or any other type leaves the dialog open.
			if (DblData != null && (DblData is Entitaeten.KeyLageplan))
			{
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override void CreateHeaderColumns()
		{
			// Clear first, so repeated calls do not add the columns twice.
			DatenListe.Columns.Clear();
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Barcode", MappingName = "Barcode" });
			// The inner column only provides the path "ElementTags". TidyTagsColumnConverter
			// formats the displayed tags.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags", DisplayBinding = new Binding(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags" }.MappingName) { Converter = new TidyTagsColumnConverter() }, AllowSorting = true });
		}
		#endregion
	}
}
