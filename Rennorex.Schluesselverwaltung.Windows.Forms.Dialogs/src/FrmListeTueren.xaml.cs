/*
 * Lists doors in a grid and lets a double-click pick one. CreateHeaderColumns rebuilds the
 * DatenListe columns, and GetDblClickData accepts only a KeyTuer as DblData, calling SetRueckgabe
 * and then Close.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.UI.Xaml.Grid;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class FrmListeTueren : FrmRelations
    {
        public FrmListeTueren()
        {
        }

        public override void CreateHeaderColumns()
        {
            // Clearing first keeps a repeated call from adding every column twice.
            this.DatenListe.Columns.Clear();
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bezeichnung", MappingName = "Bezeichnung" });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Kurzbezeichnung", MappingName = "Kurzbezeichnung" });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Bemerkung", MappingName = "Bemerkung" });
            this.DatenListe.Columns.Add(new GridTextColumn() { HeaderText = "Barcode", MappingName = "Barcode" });
            // ElementTags stays the mapped property, and TidyTagsColumnConverter changes only the
            // shown text. The display path is taken from MappingName so the two stay in step.
            GridTextColumn tags = new GridTextColumn() { HeaderText = "Tags", MappingName = "ElementTags" };
            tags.DisplayBinding = new Binding() { Path = new PropertyPath(tags.MappingName), Converter = new TidyTagsColumnConverter() };
            this.DatenListe.Columns.Add(tags);
        }

        public override void GetDblClickData()
        {
            // Any other DblData, including null, leaves the dialog open.
            if (DblData != null && DblData is KeyTuer)
            {
                SetRueckgabe();
                Close();
            }
        }
    }
}
