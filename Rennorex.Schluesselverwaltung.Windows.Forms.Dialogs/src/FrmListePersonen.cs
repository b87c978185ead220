/*
 * Listing dialog for KeyPerson entities with columns for name, department, phone, remark, barcode
 * and tags. A double-click on a KeyPerson sets the result and closes.
 */
using System;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	/// <summary>
	/// Listendialog für Personen
	/// </summary>
	public class FrmListePersonen : FrmRelations
	{
		#region constructors
		public FrmListePersonen()
		{
		}
		#endregion

		#region public override methods
		public override void GetDblClickData()
		{
			// Null or any other type leaves the dialog open.
			if (DblData != null && (DblData is Entitaeten.KeyPerson))
			{
				this.SetRueckgabe();
				this.Close();
			}
		}

		public override void CreateHeaderColumns()
		{
			// Clearing first keeps repeated calls from duplicating columns.
			DatenListe.Columns.Clear();
			// The name column binds to AnredeName rather than to separate name fields.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Name", MappingName = "AnredeName", AllowSorting = true });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Abteilung", MappingName = "Abteilung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Telefon", MappingName = "Telefon" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Barcode", MappingName = "Barcode" });
			// The nested column only supplies the path "ElementTags" for the converter-backed
			// display.
			DatenListe.Columns.Add(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags", DisplayBinding = new Binding(new GridTextColumn { HeaderText = "Tags", MappingName = "ElementTags" }.MappingName) { Converter = new TidyTagsColumnConverter() }, AllowSorting = true });
		}
		#endregion
	}
}
