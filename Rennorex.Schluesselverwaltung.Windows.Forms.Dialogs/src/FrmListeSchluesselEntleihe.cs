/*
 * Lists key loans (KeySchluesselEntleihe) with return date, count, the borrowing person and the
 * key. Columns read through nested properties of each loan, and a double-click on a loan row sets
 * the return value and closes the dialog.
 */
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Data;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
	public class FrmListeSchluesselEntleihe : FrmRelations
	{

		public FrmListeSchluesselEntleihe()
		{

		}

        public override void CreateHeaderColumns()
        {
            DatenListe.Columns.Clear();

            // The date is formatted for display by DateConverter; MappingName stays on the raw
            // RueckgabeDatum.
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Rückgabe bis", MappingName = "RueckgabeDatum", DisplayBinding = new Binding("RueckgabeDatum") { Converter = new DateConverter() } });
            DatenListe.Columns.Add(new GridNumericColumn() { HeaderText = "Anzahl", MappingName = "Anzahl", NumberDecimalDigits = 0 });
            // Dotted mapping names reach into related objects: the person's AnredeName here, the
            // key's Bezeichnung and Barcode below.
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Entliehen von", MappingName = "BetroffenePerson.AnredeName" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "BetroffenerSchluessel.Bezeichnung" });
            DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "BetroffenerSchluessel.Barcode" });

            // ELementTags
            var cTags = new GridTextColumn() { HeaderText = "Tags", MappingName = "BetroffenePerson.ElementTags" };
            cTags.DisplayBinding = new Binding(cTags.MappingName) { Converter = new Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter.TidyTagsColumnConverter() };
            DatenListe.Columns.Add(cTags);
        }

        public override void GetDblClickData()
		{
			// Any other row type leaves the dialog open.
			if (DblData != null && DblData is KeySchluesselEntleihe)
			{
				SetRueckgabe();

				Close();
			}
		}
	}
}
