namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    using Syncfusion.Licensing;
    using Syncfusion.UI.Xaml.Grid;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Rennorex.Schluesselverwaltung.BusinessLayer;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Button = System.Windows.Controls.Button;
    using Key = System.Windows.Input.Key;
    using MouseEventArgs = System.Windows.Input.MouseEventArgs;

    public partial class FrmRelations : Window, INotifyPropertyChanged
    {
        private string myAnzahlEintraege;

        private string myHelpMessage;

        private string myItemtemplate;

        private object myliste;

        private Task<CollectionTask> myListenTask;

        private System.Collections.IList myRueckgabe;

        private string mySortField;

        private object myDblData;

        private BusinessDbLess myBusinessDbLess;

        private object selecteditem;
        private string myWindowTitle;
        private DispatcherTimer dispatchReportSelection = new DispatcherTimer();

        public FrmRelations()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            this.Uid = "xFrmZuordnungen";
            this.InitializeComponent();
            // With filtering on, a search hides rows that do not match instead of only
            // highlighting hits.
            this.DatenListe.SearchHelper.AllowFiltering = true;
            this.DatenListe.SearchHelper.SearchBrush = Brushes.AliceBlue;
            this.DatenListe.ItemsSourceChanged += this.SfdataGrid_ItemsSourceChanged;
            this.myBusinessDbLess = new BusinessDbLess();
            this.myBusinessDbLess.ErrorFired += this.MyBusinessDbLess_ErrorFired;
            // Busy from construction until the first list arrives through SetTask or a Liste
            // assignment.
            this.sfBusyIndicator.IsBusy = true;
        }

        /// <summary>
        /// Handles the ErrorFired event of the MyBusinessDbLess control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyErrorEventArg"/> instance containing the event data.</param>
        private void MyBusinessDbLess_ErrorFired(object sender, KeyErrorEventArg e)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets ausgesuchtes Item.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return this.selecteditem;
            }

            set
            {
                this.selecteditem = value;
                this.NotifyPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Gets or sets den Fenstertitel.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                return this.myWindowTitle;
            }

            set
            {
                this.myWindowTitle = value;
                this.NotifyPropertyChanged("WindowTitle");
            }
        }

        /// <summary>
        /// Gets or sets die Anzahl der Einträge.
        /// </summary>
        public string AnzahlEintraege
        {
            get
            {
                return this.myAnzahlEintraege;
            }

            set
            {
                this.myAnzahlEintraege = value;
                this.NotifyPropertyChanged("AnzahlEintraege");
            }
        }

        /// <summary>
        /// Gets or sets den Hilfetext für den dialog.
        /// </summary>
        public string HelpMessage
        {
            get
            {
                return this.myHelpMessage;
            }

            set
            {
                this.myHelpMessage = value;
            }
        }

        /// <summary>
        /// Gets or sets den ItemTemplate für die Listenvorlage.
        /// </summary>
        public string ItemTemplate
        {
            get
            {
                return this.myItemtemplate;
            }

            set
            {
                this.myItemtemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets die Liste der Objekte die angezeigt werden sollen.
        /// </summary>
        public object Liste
        {
            get
            {
                return this.myliste;
            }

            set
            {
                this.myliste = value;
                this.NotifyPropertyChanged("Liste");
            }
        }

        /// <summary>
        /// Gets or sets die Daten vom DoppelClick.
        /// </summary>
        public object DblData
        {
            get { return this.myDblData; }
            set { this.myDblData = value;
                // Every assignment triggers the hook, including one from outside the grid.
                this.GetDblClickData();
            }
        }

        /// <summary>
        /// Gets or sets the rueckgabe tabellen objekte.
        /// </summary>
        public System.Collections.IList Rueckgabe
        {
            get
            {
                return this.myRueckgabe;
            }

            set
            {
                this.myRueckgabe = value;
            }
        }

        /// <summary>
        /// Gets or sets the field name for sorting.
        /// </summary>
        public string SortField
        {
            get
            {
                return this.mySortField;
            }

            set
            {
                this.mySortField = value;
            }
        }

        /// <summary>Setzte die Header für die zu dargestellten Spalten.
        /// /// </summary>
        public virtual void CreateHeaderColumns()
        {

        }

        /// <summary>
        /// Das Rueckgabewert muss für jeden Dialog anders gesetzt werden.
        /// </summary>
        public virtual void SetRueckgabe()
        {
            // Derived dialogs override this to shape their result. The "as" cast yields null if
            // SelectedItems is not an ObservableCollection<object>.
            this.myRueckgabe = this.DatenListe.SelectedItems as ObservableCollection<object>;
        }

        /// <summary>
        /// Setzt den Auswahlmodus für die Liste.
        /// /// </summary>
        /// <param name="wert">True setzt SelectionMode Extended , False setzt SelectionMode Single.</param>
        public void SetSelectionMode(bool wert)
        {
            if (wert == false)
            {
                this.DatenListe.SelectionMode = GridSelectionMode.Single;

            }
            else
            {
                this.DatenListe.SelectionMode = GridSelectionMode.Extended;
            }
        }

        public void SetSuchText(string text)
        {
          
        }

        /// <summary>
        /// Setzt den LongRunning Task für diesen Dialog.
        /// </summary>
        /// <param name="ereignis">das auffangende Ereignis aus der <see cref="CollectionTask"/> .</param>
        public void SetTask(Task<CollectionTask> ereignis)
        {
            this.myListenTask = ereignis;
            if (this.myListenTask != null)
            {
                // The continuation runs on the synchronization context captured here, so SetTask
                // has to be called from the UI thread. A faulted task clears the busy indicator
                // and shows the error.
                this.myListenTask.ContinueWith(
                    t =>
                    {
                        if (t.IsFaulted)
                        {
                            this.sfBusyIndicator.IsBusy = false;
                            MessageBox.Show(this, t.Exception.GetBaseException().Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                            return false;
                        }

                        return this.LongAktualisiereNachTask(t.Result);
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        public virtual void WindowCloses()
        {

        }
 
        public virtual void WindowLoaded()
        {

        }

        public virtual void GetDblClickData()
        {

        }

        /// <summary>
        /// Sfdatagrid_s the items source changed.
        /// /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void SfdataGrid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
            // This is the only place the busy indicator is cleared. It stays on until the grid
            // gets an items source.
            this.sfBusyIndicator.IsBusy = false;
        }

        /// <summary>
        /// Datas the grid_ mouse double click.
        /// /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var visualContainer = Syncfusion.UI.Xaml.Grid.Helpers.GridHelper.GetVisualContainer(this.DatenListe);

            // identifisiert die betroffene Zelle und gibt den Row-Column Index für die Click-Position zurück
            var cellrowcolumnindex = visualContainer.PointToCellRowColumnIndex(e.GetPosition(visualContainer), false);

            // Empty when the click lies outside any cell, for example on blank grid space.
            if (cellrowcolumnindex.IsEmpty)
            {
                return;
            }



            // sicherstellen das die Row nicht außerhalb ist.
            if (!cellrowcolumnindex.IsEmpty)
            {
                // resolve die sichtbare Spalte in die Spaltenansicht
                var visibleColumnIndex = Syncfusion.UI.Xaml.Grid.GridIndexResolver.ResolveToGridVisibleColumnIndex(this.DatenListe, cellrowcolumnindex.ColumnIndex);

                // prüfen ob die Spalte außerhalb ist.
                if (visibleColumnIndex < 0 || visibleColumnIndex >= this.DatenListe.Columns.Count)
                {
                    return;
                }
            }

            // wenn die Spalteninformation Ok ist , dann resolve die Row an den Datensatz das für diese Row ist.
            int recordindex = Syncfusion.UI.Xaml.Grid.GridIndexResolver.ResolveToRecordIndex(this.DatenListe, cellrowcolumnindex.RowIndex);

            // Header, filter and add-new rows resolve to a negative record index.
            if (recordindex < 0)
            {
                return;
            }

            Syncfusion.Data.NodeEntry record;

            // ermitteln ob die Tabelle Gruopiert ist , dann die Reichfolge beachten.
            if (this.DatenListe.View.GroupDescriptions.Count == 0)
            {
                record = this.DatenListe.View.Records[recordindex] as Syncfusion.Data.NodeEntry;
            }
            else
            {
                record = this.DatenListe.View.TopLevelGroup.DisplayElements[recordindex] as Syncfusion.Data.NodeEntry;
            }



            // prüfen ob die Row im Rowdatensatzbereich ist.
            if (!record.IsRecords)
            {
                return;
            }

            // Setting DblData calls GetDblClickData at once, so derived dialogs react to the
            // double-click there.
            this.DblData = (record as Syncfusion.Data.RecordEntry).Data;


        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            // A null Rueckgabe marks a cancel. Closing via the window frame does not change it.
            this.myRueckgabe = null;
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            this.SetRueckgabe();
            this.Close();
        }

        /// <summary>
        /// Handles the OnFilterLocation event of the CollectionViewSource control.
        /// /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FilterEventArgs" /> instance containing the event data.</param>
        private void CollectionViewSourceFilter(object sender, FilterEventArgs e)
        {
            // Accepts every item, so the view source never hides entries.
            e.Accepted = true;
        }

        /// <summary>
        /// Handles the Closing event of the FrmZuordnungen control.
        /// /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void FrmZuordnungenClosing(object sender, CancelEventArgs e)
        {
           

            this.WindowCloses();
        }



        /// <summary>
        /// Handles the Loaded event of the FrmZuordnungen control.
        /// /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void FrmZuordnungenLoaded(object sender, RoutedEventArgs e)
        {
            // Columns are created before DataContext is set, and the WindowLoaded hook runs after
            // it, so overrides already see bound values.
            this.CreateHeaderColumns();
            this.DataContext = this;
            this.WindowLoaded();
            // "-" stands for an unknown count while the grid has no view yet.
            this.AnzahlEintraege = "-";
            try
            {
                if (this.DatenListe.View != null)
                {
                    this.AnzahlEintraege = this.DatenListe.View.Records.Count.ToString(CultureInfo.CurrentCulture);
                }
            }
            catch (Exception)
            {
                this.AnzahlEintraege = "-";
            }
        }

        /// <summary>
        /// Lang the aktualisiere nach task.
        /// /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>Rückgabe.</returns>
        private bool LongAktualisiereNachTask(object result)
        {
           
            // Clearing first makes ItemsSource change even when the task returns the same
            // collection instance again. ItemsSourceChanged then fires and turns the busy
            // indicator off.
            this.Liste = null;
            this.Liste = (result as CollectionTask).OwnCollection;
            
            this.DataContext = this;
            try
            {
                // Counts the records the grid view holds right after the rebind. If the view is
                // not available, "-" is shown.
                this.AnzahlEintraege = this.DatenListe.View.Records.Count.ToString(CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                this.AnzahlEintraege = "-";
            }

            return true;
        }

        private void NotifyPropertyChanged(string info)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Handles the Click event of the Button control.
        /// /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.SearchText.Text))
            { 
                // Input longer than 10 characters is treated as a scanned barcode and decrypted
                // first. For example, 11 characters are decrypted, while 10 are searched as typed.
                // An empty decryption result searches nothing.
                if (this.SearchText.Text.Length > 10)
            {
                string text = this.myBusinessDbLess.DecryptBarCode(this.SearchText.Text);
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.DatenListe.SearchHelper.Search(this.ConvertingBarcodeText(text));
                    }
            }
            else
            {
                      this.DatenListe.SearchHelper.Search(this.SearchText.Text);
             }
            }
        }

        private string ConvertingBarcodeText(string input)
        {
           
                Encoding utf8 = Encoding.UTF8;
            Encoding defaultEncoding = Encoding.ASCII;
            // Characters outside ASCII become '?' in the round trip. "Müller" turns into "M?ller",
            // which can stop matching grid text that contains umlauts.
            return defaultEncoding.GetString(Encoding.Convert(utf8, defaultEncoding, utf8.GetBytes(input)));

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
           
            // Continues with the raw box text and does not decode a barcode, unlike the search
            // button.
            this.DatenListe.SearchHelper.FindNext(this.SearchText.Text);
        }


        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            this.DatenListe.SearchHelper.ClearSearch();
        }

        private void SearchText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Swallows only Return, so other keys reach the text box.
            e.Handled = e.Key == Key.Return || e.Key == Key.Return;
        }
    }
}
