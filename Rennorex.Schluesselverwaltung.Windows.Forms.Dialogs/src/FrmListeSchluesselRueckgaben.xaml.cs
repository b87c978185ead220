/*
 * Lists KeySchluesselRueckgabe rows in a grid and lets a double-click pick one.
 * CreateHeaderColumns rebuilds the DatenListe columns, binding some through dotted paths into the
 * linked person and key. GetDblClickData acts only on a KeySchluesselRueckgabe in DblData, calling
 * SetRueckgabe and then Close.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.UI.Xaml.Grid;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class FrmListeSchluesselRueckgaben : FrmRelations
    {

        public FrmListeSchluesselRueckgaben()
        {
        }

        public override void CreateHeaderColumns()
        {
            // Clearing first keeps a repeated call from adding every column a second time.
            this.DatenListe.Columns.Clear();

            // The column stays mapped to the raw RueckgabeDatum, while DateConverter shapes only
            // the text shown in the cell.
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Rückgabe bis", MappingName = "RueckgabeDatum", DisplayBinding = new Binding() { Path = new PropertyPath("RueckgabeDatum"), Converter = new DateConverter() } });
            this.DatenListe.Columns.Add(new GridNumericColumn() { HeaderText = "Anzahl", MappingName = "Anzahl", NumberDecimalDigits = 0 });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Entliehen von", MappingName = "BetroffenePerson.AnredeName" });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "BetroffenerSchluessel.Bezeichnung" });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "BetroffenerSchluessel.Barcode" });
            GridTextColumn tags = new GridTextColumn() { HeaderText = "Tags", MappingName = "BetroffenePerson.ElementTags" };
            // The display path is taken from MappingName, so both point at the person's
            // ElementTags.
            tags.DisplayBinding = new Binding() { Path = new PropertyPath(tags.MappingName), Converter = new TidyTagsColumnConverter() };
            this.DatenListe.Columns.Add(tags);
        }

        public override void GetDblClickData()
        {
            // Any other row type, or null, leaves the dialog open.
            if (DblData != null && DblData is KeySchluesselRueckgabe)
            {
                SetRueckgabe();
                Close();
            }
        }
    }
}
