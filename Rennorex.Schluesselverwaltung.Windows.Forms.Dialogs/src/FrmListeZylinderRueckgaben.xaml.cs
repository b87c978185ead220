/*
 * Lists KeyZylinderRueckgabe rows in a grid and lets a double-click pick one. CreateHeaderColumns
 * rebuilds the DatenListe columns, binding some through dotted paths into BetroffenePerson and
 * BetroffenerZylinder. GetDblClickData acts only on a KeyZylinderRueckgabe in DblData, calling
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
    public class FrmListeZylinderRueckgaben : FrmRelations
    {

        public FrmListeZylinderRueckgaben()
        {
        }

        public override void CreateHeaderColumns()
        {
            // Clearing first keeps a repeated call from adding every column a second time.
            this.DatenListe.Columns.Clear();

            // The column maps the raw RueckgabeDatum, and DateConverter changes only the displayed
            // text.
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Rückgabe bis", MappingName = "RueckgabeDatum", DisplayBinding = new Binding() { Path = new PropertyPath("RueckgabeDatum"), Converter = new DateConverter() } });
            this.DatenListe.Columns.Add(new GridNumericColumn() { HeaderText = "Anzahl", MappingName = "Anzahl", NumberDecimalDigits = 0 });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Entliehen von", MappingName = "BetroffenePerson.AnredeName" });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "BetroffenerZylinder.Bezeichnung" });
            GridTextColumn tags = new GridTextColumn() { HeaderText = "Tags", MappingName = "BetroffenePerson.ElementTags" };
            // The display path is taken from MappingName, so both refer to the person's
            // ElementTags.
            tags.DisplayBinding = new Binding() { Path = new PropertyPath(tags.MappingName), Converter = new TidyTagsColumnConverter() };
            this.DatenListe.Columns.Add(tags);
        }

        public override void GetDblClickData()
        {
            // Any other row type, or null, leaves the dialog open.
            if (DblData != null && DblData is KeyZylinderRueckgabe)
            {
                SetRueckgabe();
                Close();
            }
        }
    }
}
