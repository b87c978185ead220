/*
 * Dialog listing KeyAnlage entities in the DatenListe grid. CreateHeaderColumns decides which item
 * properties appear as columns. GetDblClickData accepts the double-clicked item only if it is a
 * KeyAnlage, then sets the result and closes.
 */
using System;

using Rennorex.Schluesselverwaltung.Windows.Forms;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeAnlagen : FrmRelations
	{
		#region constructors
		public FrmListeAnlagen()
		{
		}
		#endregion

		#region public override methods
		public override void GetDblClickData()
		{
			// Null or any other type leaves the dialog open.
			if (DblData != null && (DblData is Entitaeten.KeyAnlage))
			{
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override void CreateHeaderColumns()
		{
			// Clearing first keeps repeated calls from stacking duplicate columns.
			DatenListe.Columns.Clear();

			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Kurzbezeichnung", MappingName = "Kurzbezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Barcode", MappingName = "Barcode" });
			// The inner column only supplies the binding path "ElementTags".
			// TidyTagsColumnConverter shapes the displayed text while the column stays mapped to
			// ElementTags.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags", DisplayBinding = new Binding(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags" }.MappingName) { Converter = new TidyTagsColumnConverter() }, AllowSorting = true });
		}
		#endregion
	}
}
