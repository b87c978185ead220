/*
 * Dialog for picking a KeyLiegenschaft. CreateHeaderColumns sets up five columns, the last showing
 * ElementTags through TidyTagsColumnConverter. GetDblClickData accepts a double-clicked item only
 * when it is a KeyLiegenschaft, then sets the result and closes.
 */
using System;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	/// <summary>
	/// Fenster dient zur Auswahl einer Entität Liegenschaft
	/// </summary>
	public class FrmListeLiegenschaften : FrmRelations
	{
		#region constructors
		public FrmListeLiegenschaften()
		{
		}
		#endregion

		#region public override functions
		public override void GetDblClickData()
		{
			// Null or any other type leaves the window open.
			if (DblData != null && (DblData is Entitaeten.KeyLiegenschaft))
			{
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override void CreateHeaderColumns()
		{
			// Clearing first prevents duplicate columns if the method runs again.
			DatenListe.Columns.Clear();

			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Kurzbezeichnung", MappingName = "Kurzbezeichnung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Barcode", MappingName = "Barcode" });
			// The nested column serves only to supply the binding path.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags", DisplayBinding = new Binding(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags" }.MappingName) { Converter = new TidyTagsColumnConverter() }, AllowSorting = true });
		}
		#endregion
	}
}
