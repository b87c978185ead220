namespace Rennorex.Schluesselverwaltung.Gui
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary> Das VIEW für den Schließplan einer Schließanlage: eine Zeile je Schlüssel, eine
    /// Spalte je Zylinder, ein Haken je Zuordnung. Lesen und Speichern macht FunktionenSchliessanlage.
    /// Interaktionslogik für FrmSchliessplan.xaml
    /// </summary>
    public partial class FrmSchliessplan : Window
    {
        #region Properties 
        /// <summary>
        /// Eine Zeile des Plans: der Schlüssel und ein Haken je Zylinder, in der Reihenfolge der Spalten.
        /// </summary>
        public class Zeile
        {
            public KeySchluessel Schluessel { get; set; }
            public List<bool> Haken { get; set; }
        }

        private readonly List<KeyZylinder> zylinder;
        private readonly List<Zeile> zeilen;
        /// <summary>
        /// Null until OK is clicked; then the checked cells as key and cylinder.
        /// </summary>
        public List<KeyValuePair<KeySchluessel, KeyZylinder>> Ergebnis { get; private set; }
        #endregion

        #region Constructors, Destructor 
        /// <summary>
        /// Checks a cell where the plan links that cylinder (left) to that key (right).
        /// </summary>
        public FrmSchliessplan(string title, KeySchluesselCollection schluessel, KeyZylinderCollection zylinder, KeyZuordnungCollection plan)
        {
            this.InitializeComponent();
            this.Title = title;
            this.zylinder = zylinder.ToList();
            this.zeilen = schluessel.Select(s => new Zeile
            {
                Schluessel = s,
                Haken = this.zylinder.Select(z => plan.Any(p => p.LinkerWert == z.Id && p.RechterWert == s.Id)).ToList(),
            }).ToList();

            for (int i = 0; i < this.zylinder.Count; i++)
            {
                var haken = new FrameworkElementFactory(typeof(CheckBox));
                haken.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Haken[" + i + "]") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                haken.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
                this.Plan.Columns.Add(new DataGridTemplateColumn { Header = this.zylinder[i].Bezeichnung, CellTemplate = new DataTemplate { VisualTree = haken } });
            }

            this.Plan.ItemsSource = this.zeilen;
        }
        #endregion

        #region Button_Clicks
        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            this.Ergebnis = this.zeilen
                .SelectMany(zeile => this.zylinder.Where((z, i) => zeile.Haken[i]).Select(z => new KeyValuePair<KeySchluessel, KeyZylinder>(zeile.Schluessel, z)))
                .ToList();
            this.DialogResult = true;
        }
        #endregion
    }
}
