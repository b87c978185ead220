/*
 * A WPF window base class that shows a list through the "myCollectionSource" CollectionViewSource
 * resource. It adds a text filter, ascending or descending sorting on a configurable property, and
 * export of the listed items to an xlsx report through FunktionenAusgabe. On Loaded it restyles
 * the ribbon menu button, resolves the item template from the ItemTemplate resource key, makes
 * itself the DataContext, runs the WindowLoaded hook and applies an ascending sort. Subclasses
 * override FindeSuchbegriff and ListViewToExcel to fit their entity type and report. Report errors
 * appear in StatusText with a flashing red-to-black text color and are cleared 15 seconds later.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using System.Globalization;
using System.Windows.Controls.Ribbon;
using System.Windows.Media.Effects;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public partial class FrmListenUebersichtMaster : Window, INotifyPropertyChanged
    {
        #region Felder...

        /// <summary>
        /// Report generator; the constructor wires both of its error events into the status bar.
        /// </summary>
        private FunktionenAusgabe    ausgabe;
        /// <summary>
        ///     Helfer-Instanz
        /// </summary>
        private OwnTextResource laden;

        /// <summary>
        /// Backing field for Liste; set it through the property so change notification fires.
        /// </summary>
        private object myliste;
        /// <summary>
        /// Holds a resource key, not a template; SetItemTemplate resolves it on load.
        /// </summary>
        private string myItemtemplate;
        /// <summary>
        /// Name of the item property used by ChangeSorting's SortDescription.
        /// </summary>
        private string mySortField;
        private string myStatusText;

        /// <summary>
        ///     Übersicht aller für Commands wird zentral geführt.
        /// </summary>
        public static readonly RoutedCommand SortAscending   = new RoutedCommand();
        public static readonly RoutedCommand SortDescending  = new RoutedCommand();
        public static readonly RoutedCommand ExportToExcel   = new RoutedCommand();
        
        #endregion

        #region Events...
        /// <summary>
        /// Raised by NotifyPropertyChanged; because the window is its own DataContext, bindings
        /// against these properties receive the updates.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Eigenschaften...

        public object Liste
        {
            get { return myliste; }
            set
            {
                myliste = value;
                NotifyPropertyChanged("Liste");
            }
        }
        /// <summary>
        /// Raises no notification and is read only once, in FrmUebersichtLoaded through
        /// SetItemTemplate, so it has to be set before the window loads.
        /// </summary>
        public string ItemTemplate
        {
            get { return myItemtemplate; }
            set { myItemtemplate = value; }
        }
        /// <summary>
        /// Setting this does not re-sort on its own; ChangeSorting reads the field only on load and
        /// when a sort command runs.
        /// </summary>
        public string SortField
        {
            get { return mySortField; }
            set
            {
                mySortField = value;
                NotifyPropertyChanged("SortField");
            }
        }
        /// <summary>
        /// The value is kept in DatenSingleton, not in this window, so every window reading it sees
        /// the same setting.
        /// </summary>
        public bool StartExcel
        {
            get { return DatenSingleton.StartViewer; }
            set
            {
                DatenSingleton.SetStartViewer(value);
                NotifyPropertyChanged("StartExcel");
            } 
        }

        /// <summary>
        /// Damit in den abgeleiteten Sichten weitere Informationen übergeben
        /// werden können.
        /// Z.B. Auswahl eines bereits angelegten Entleihers, welcher einen 
        /// Schlüssel X /Zylinder X hat.
        /// 
        ///     FrmListenUebersichtWerHatSchluesselX 
        ///     FrmListenUebersichtWerHatZylinderX
        /// </summary>
        public object InfoObject { get; set; } 

        #endregion
        #region GetAusgabe. hier greifen unsere partial-Funktionen

        /// <summary>
        /// Exposes the private generator so subclasses can call their own report methods.
        /// </summary>
        public FunktionenAusgabe GetAusgabe
        {
            get { return ausgabe; }
        }

        /// <summary>
        /// Written by StatusBarFade and reset to empty by its timer.
        /// </summary>
        public string StatusText
        {
            get { return myStatusText; }
            set
            {
                myStatusText = value;
                NotifyPropertyChanged("StatusText");
            }
        }
        #endregion
        #region Konstruktor(en)...

        /// <summary>
        /// OnError passes through XlsxError, which localizes a resource key, while ErrorFired shows
        /// FehlerText as it stands.
        /// </summary>
        public FrmListenUebersichtMaster()
        {
            InitializeComponent();

            ausgabe             = new FunktionenAusgabe();
            ausgabe.OnError    += XlsxError;
            ausgabe.ErrorFired += (sender, fehler) => StatusBarFade(fehler.FehlerText);

            laden               = new OwnTextResource();
        }

        #endregion
        #region Command Definition -> CommandBinding...

        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Whatever command is bound to this handler, it closes the window.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        #endregion
        #region Window Control...

        /// <summary>
        /// The ribbon template parts exist only once the window is loaded, which is why the
        /// replacement runs here. The WindowLoaded hook runs after DataContext is set and before
        /// the first sort.
        /// </summary>
        private void FrmUebersichtLoaded(object sender, RoutedEventArgs e)
        {
            ReplaceRibbonApplicationMenuButtonContent(appMenu);

            SetItemTemplate();

            DataContext         = this;

            WindowLoaded();

            // Ascending is the default every time the window loads, whatever state the buttons had
            // before.
            btnSortAscending.IsChecked  = true;
            btnSortDescending.IsChecked = false;

            ChangeSorting();
        }
        #region Öffentliche Ereignisbehandlung für die abgeleiteten Klassen
        public virtual void WindowCloses()
        {

        }
        /// <summary>
        /// Override point for subclasses; the base version does nothing.
        /// </summary>
        public virtual void WindowLoaded()
        {
            
        }
        #endregion
        #region RibbonApplicationMenuButtonContent neu erstellen/ersetzen...
        /// <summary>
        /// der RibbonApplicationIcon haben wir im Designer ausgeblendet, jetzt schreiben wir Ihn in der Loaded-Ereignisbehandlung
        /// wieder hinein.
        /// </summary>
        private void ReplaceRibbonApplicationMenuButtonContent(RibbonApplicationMenu menu)
        {
            // Walks the menu template by fixed positions: the grid's first child is the toggle
            // button and its third child is the popup. A different ribbon template makes these
            // casts or indexes throw.
            var tmpGrid = (Grid)VisualTreeHelper.GetChild((DependencyObject) menu, 0);

            var toggleButton = (RibbonToggleButton)tmpGrid.Children[0];
            ReplaceRibbonToggleButtonContent(toggleButton, menu.Label);

            var popup = (Popup)tmpGrid.Children[2];

            // Declared as null first so the delegate can refer to itself and unsubscribe after the
            // first run.
            EventHandler popupOpenedHandler = null;
            popupOpenedHandler = delegate
                {
                    // The dropdown's visual content exists only after the popup opens, so the
                    // header toggle inside it is replaced on first open.
                    var menuItemsHost = (Decorator) popup.Child;
                    var contentGrid   = (Grid) menuItemsHost.Child;
                    var topCanvas     = (Canvas) contentGrid.Children[1];
                    var toggle        = (RibbonToggleButton) topCanvas.Children[0];

                    ReplaceRibbonToggleButtonContent(toggle, menu.Label);

                    // remove event handler in order to make one time only
                    popup.Opened -= popupOpenedHandler;
                };

            popup.Opened += popupOpenedHandler;

        }
        private void ReplaceRibbonToggleButtonContent(RibbonToggleButton toggleButton, string text)
        {
            // The template grid's second child, a border, is dimmed to half opacity. All children
            // of its third child, a StackPanel, are replaced by one white TextBlock showing the
            // label.
            var grid = (Grid)VisualTreeHelper.GetChild(toggleButton, 0);

            var ovalBorder = (Border) grid.Children[1];
            ovalBorder.Opacity = 0.5;

            var panel = (StackPanel) grid.Children[2];
            var items = panel.Children;

            items.RemoveRange(0, items.Count);

            var content = new TextBlock(new Run(text)) { Foreground = Brushes.White };
            items.Add(content);
        }
        #endregion
        /// <summary>
        /// Default double-click does nothing; subclasses override it to react to the chosen row.
        /// </summary>
        public virtual void DatenListeMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            
        }
        #endregion
        #region Helfer...
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Runs for each item whenever the view refreshes, passing the current filter box text to
        /// the virtual FindeSuchbegriff.
        /// </summary>
        private void CollectionViewSourceFilter(object sender, FilterEventArgs e)
        {
            e.Accepted              = FindeSuchbegriff(FilterText.Text, e.Item);
        }

        private void SetItemTemplate()
        {
            // FindResource throws if no resource carries this key.
            DatenListe.ItemTemplate = (DataTemplate) FindResource(myItemtemplate);
        }

        private void SortAscendingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SortAscendingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Sets descending to the negation of ascending, so the two buttons stay opposite; true
            // yields false.
            btnSortDescending.IsChecked = !btnSortAscending.IsChecked;

            ChangeSorting();
        }
        private void SortDescendingCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SortDescendingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            btnSortAscending.IsChecked  = !btnSortDescending.IsChecked;
            ChangeSorting();
        }
        private void ExportToExcelCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExportToExcelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ListViewToExcel();
        }

        /// <summary>
        /// Replaces all sort descriptions with a single one on mySortField. Direction stays
        /// Descending unless btnSortAscending.IsChecked is exactly true, so false or null both mean
        /// descending.
        /// </summary>
        private void ChangeSorting()
        {
            var myView      = (CollectionViewSource)FindResource("myCollectionSource");
            myView.SortDescriptions.Clear();

            var sortierung     = new SortDescription
            {
                PropertyName    = mySortField,
                Direction       = ListSortDirection.Descending
            };

            if (btnSortAscending.IsChecked == true)
            {
                sortierung.Direction = ListSortDirection.Ascending;
            }


            myView.SortDescriptions.Add(sortierung);

            // View can still be null if the source has no data yet; the SortDescriptions then
            // apply once a view exists.
            if (myView.View != null) myView.View.Refresh();
        }

        private void TbSucheTextChanged(object sender, TextChangedEventArgs e)
        {
            // Refresh re-runs CollectionViewSourceFilter for every item against the new text.
            WpfHelper.SetTextBoxBackgroundWithText(sender);

            var myView  = (CollectionViewSource)FindResource("myCollectionSource");
            myView.View.Refresh();
        }
        /// <summary>
        ///     Im Fall der Übersicht der entliehenen Schlüssel wird die
        ///     Schlüsselbezeichnung durchsucht.
        /// </summary>
        public virtual bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            // Every item must be a KeyEntleiheInformationen. The match is a case-insensitive
            // substring test in the current culture: "abc" is found at index 5 of "Haus ABC". An
            // empty search text is found at index 0, so it matches every item.
            var entleiheinformationen = suchObjekt as KeyEntleiheInformationen;

            var nichtGefunden  = entleiheinformationen.SchluesselBezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) == -1;

            var result  = !nichtGefunden;

            return result;
        }

        public virtual void ListViewToExcel()
        {
            // Copies whatever DatenListe.Items holds at this moment into a new collection for the
            // report. InfoObject becomes null when it is not a KeyPerson.
            var liste = new ObservableCollection<KeyEntleiheInformationen>();

            foreach (KeyEntleiheInformationen item in DatenListe.Items)
            {
                liste.Add(item);
            }
            ausgabe.XlsxBerichtAlleEntliehenenSchluesselListView(liste, InfoObject as KeyPerson);
        }

        /// <summary>
        /// Nothing is shown unless FehlerResource is set. Module and function are appended only in
        /// that nesting order: resource "X", module "M" and function "F" give "&lt;text of X&gt; -
        /// Modul: M - Funktion: F", while a function without a module is dropped.
        /// </summary>
        private void XlsxError(object sender, FehlerEventArgs fehler)
        {
            if (fehler == null) { return; }
            if (!string.IsNullOrWhiteSpace(fehler.FehlerResource))
            {
                if (!string.IsNullOrWhiteSpace(fehler.Fehlermodul))
                {
                    if (!string.IsNullOrWhiteSpace(fehler.FehlerFunktion))
                    {
                        StatusBarFade(string.Format(CultureInfo.CurrentCulture, "{0} - Modul: {1} - Funktion: {2}", laden.LokalisierterText(fehler.FehlerResource), fehler.Fehlermodul, fehler.FehlerFunktion));
                    }
                    else
                        StatusBarFade(string.Format(CultureInfo.CurrentCulture, "{0} - Modul: {1}", laden.LokalisierterText(fehler.FehlerResource), fehler.Fehlermodul));
                }
                else
                    StatusBarFade(laden.LokalisierterText(fehler.FehlerResource));
            }
        }

        private void StatusBarFade(string message)
        {
            StatusText      = message;

            // One cycle lasts 0.4 s, 0.2 s red to black and 0.2 s back, so the 2-second repeat
            // window gives five flashes.
            var anim        = new ColorAnimation
            {
                From        = Colors.Red,
                To          = Colors.Black,
                AutoReverse = true,
                Duration    = TimeSpan.FromSeconds(0.2),
                RepeatBehavior = new RepeatBehavior(TimeSpan.FromSeconds(2))
            };

            // A fresh brush is assigned so BeginAnimation gets an unfrozen brush to animate.
            FehlerText.Foreground = new SolidColorBrush();
            FehlerText.Foreground.BeginAnimation(SolidColorBrush.ColorProperty, anim);

            // Each call starts its own timer, which stops at its first tick, so it clears the text
            // once after 15 seconds.
            var timer       = new DispatcherTimer { Interval = TimeSpan.FromSeconds(15) };

            timer.Tick += (o, e) =>
            {
                timer.Stop();

                StatusText  = string.Empty;
            };
            timer.Start();
        }
        #endregion Erweiterungen
    }

    public class FrmListenUebersichtSchluesselSchliesstWelcheZylinder : FrmListenUebersichtMaster
    {
        /// <summary>
        /// Items must be KeyZylinder. The item matches when the text occurs in any of Bezeichnung,
        /// Faerbung or Bemerkung; "rot" matches a cylinder whose Faerbung is "Rot" even if the
        /// other two fields lack it.
        /// </summary>
        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            var zylinder = suchObjekt as KeyZylinder;

            var fehltInBezeichnung     = zylinder.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) == -1;
            var fehltInFaerbung        = zylinder.Faerbung.IndexOf(suchText,    StringComparison.CurrentCultureIgnoreCase) == -1;
            var fehltInBemerkung       = zylinder.Bemerkung.IndexOf(suchText,   StringComparison.CurrentCultureIgnoreCase) == -1;

            var result          = !(fehltInBezeichnung && fehltInFaerbung && fehltInBemerkung);

            return result;
        }
        public override void ListViewToExcel()
        {
            // Same copy step as the base class, typed to KeyZylinder, with InfoObject passed on as
            // the KeySchluessel the report is about.
            var liste       = new ObservableCollection<KeyZylinder>();

            foreach (KeyZylinder item in DatenListe.Items)
            {
                liste.Add(item);
            }
            GetAusgabe.XlsxBerichtWelcheZylinderSchliesstSchluesselXListView(liste, InfoObject as KeySchluessel);
        }
    }

    public class FrmListenUebersichtWerHatSchluesselX : FrmListenUebersichtMaster
    {
        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            var entleiheinformationen = suchObjekt as KeyEntleiheInformationen;

            // Searches the person's PersonAnredeName instead of the key name the base class uses.
            var nichtGefunden  = entleiheinformationen.PersonAnredeName.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) == -1;

            var result  = !nichtGefunden;

            return result;
        }
        public override void ListViewToExcel()
        {
            var liste = new ObservableCollection<KeyEntleiheInformationen>();

            foreach (KeyEntleiheInformationen item in DatenListe.Items)
            {
                liste.Add(item);
            }
            // InfoObject is passed as the KeySchluessel; it becomes null when it holds another
            // type.
            GetAusgabe.XlsxBerichtWerHatSchluesselxListView(liste, InfoObject as KeySchluessel);
        }
    }
    public class FrmListenUebersichtWerHatZylinderX : FrmListenUebersichtMaster
    {
        public override bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            var entleiheinformationen = suchObjekt as KeyEntleiheInformationen;

            // Same person-name search as FrmListenUebersichtWerHatSchluesselX.
            var nichtGefunden  = entleiheinformationen.PersonAnredeName.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) == -1;

            var result  = !nichtGefunden;

            return result;
        }
        public override void ListViewToExcel()
        {
            var liste = new ObservableCollection<KeyEntleiheInformationen>();

            foreach (KeyEntleiheInformationen item in DatenListe.Items)
            {
                liste.Add(item);
            }
            // The cylinder report receives InfoObject as a KeyZylinder, or null for any other
            // type.
            GetAusgabe.XlsxBerichtWerHatZylinderxListView(liste, InfoObject as KeyZylinder);
        }
    }
}
