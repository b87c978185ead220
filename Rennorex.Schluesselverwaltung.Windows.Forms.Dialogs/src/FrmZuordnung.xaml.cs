namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    #region NameSpaces

    using Rennorex.Schluesselverwaltung.Entitaeten;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    #endregion

    /// <summary>
    /// Interaktionslogik für FrmZuordnung.xaml
    /// </summary>
    public partial class FrmZuordnung : Window, INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// The my anzahl eintraege
        /// </summary>
        private string myAnzahlEintraege;

        /// <summary>
        /// The myauswahl
        /// </summary>
        private AuswahlDialogSettings myAuswahl;

        /// <summary>
        /// The mybusy
        /// </summary>
        private bool myBusy;

        /// <summary>
        /// The my do not refresh CVS.
        /// </summary>
        private bool myDoNotRefreshCvs;

        /// <summary>
        /// The my helpmessage
        /// </summary>
        private string myHelpMessage;

        /// <summary>
        /// The my itemtemplate
        /// </summary>
        private string myItemtemplate;

        /// <summary>
        /// The myliste
        /// </summary>
        private object myliste;

        /// <summary>
        /// The my liste task
        /// </summary>
        private Task<CollectionTask> myListenTask;

        /// <summary>
        /// The myrueckgabe
        /// </summary>
        private object myRueckgabe;

        /// <summary>
        /// The my sort field
        /// </summary>
        private string mySortField;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmZuordnung" /> class.
        /// </summary>
        public FrmZuordnung()
        {
            this.Uid = "xFrmZuordnungen";
            this.InitializeComponent();
            // The busy indicator shows from the start. Loaded clears it when no task is pending;
            // otherwise the task continuation clears it.
            this.Busy = true;
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Tritt ein, wenn sich ein Eigenschaftswert ändert.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt die AnzahlEintraege zurück oder setzt diese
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
                // Kept as text formatted with the current culture. It counts the filtered items
                // shown, not the items in Liste.
                this.NotifyPropertyChanged("AnzahlEintraege");
            }
        }

        /// <summary>
        /// Gibt den Busy- oder setzt diesen
        /// </summary>
        public bool Busy
        {
            get
            {
                return this.myBusy;
            }

            set
            {
                this.myBusy = value;
                this.NotifyPropertyChanged("Busy");
            }
        }

        /// <summary>
        /// Gibt HelpMessage zurück oder setzt diese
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
        /// Gibt ItemTemplate zurück oder setzt diese
        /// </summary>
        public string ItemTemplate
        {
            get
            {
                // Must name a DataTemplate resource reachable from this window before the window
                // loads. SetItemTemplate looks it up with FindResource, which throws when the key
                // is not found.
                return this.myItemtemplate;
            }

            set
            {
                this.myItemtemplate = value;
            }
        }

        /// <summary>
        /// Gibt Liste zurück oder setzt diese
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
                // The notification makes the CollectionViewSource binding pick up the new
                // collection.
                this.NotifyPropertyChanged("Liste");
            }
        }

        /// <summary>
        /// Gibt Rueckgabe zurück
        /// </summary>
        public object Rueckgabe
        {
            get
            {
                // Null after Abbrechen. After OK it is the ListView's ItemCollection itself, so it
                // reflects the current filter and sort, not Liste.
                return this.myRueckgabe;
            }
        }

        /// <summary>
        /// Gibt SortField zurück oder setzt diese
        /// </summary>
        public string SortField
        {
            get
            {
                // Used as the PropertyName of the only sort description. It has to be set before
                // Loaded, because ChangeSorting runs there.
                return this.mySortField;
            }

            set
            {
                this.mySortField = value;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Überschreibbare Methode. Checks every record that the search shows.
        /// </summary>
        public virtual void CheckAll()
        {
            this.SetzeIsChecked(true);
        }

        /// <summary>
        /// Datenlistes the mouse double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        public virtual void DatenListeMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Überschreibbare Methode
        /// </summary>
        /// <param name="suchText">The such text.</param>
        /// <param name="suchObjekt">The such objekt.</param>
        /// <returns>
        /// true oder false
        /// </returns>
        public virtual bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            // Default accepts every item. The filter calls this once per item on every view
            // refresh, passing the current search text.
            return true;
        }

        /// <summary>
        /// Setzt die Rueckgabe
        /// </summary>
        public void SetRueckgabe()
        {
            // The whole list: the callers replace the assignments with the checked records, so
            // records hidden by the search keep their state.
            this.myRueckgabe = this.Liste;
        }

        /// <summary>
        /// Setzt den Suchtext
        /// </summary>
        /// <param name="text">Und wieder ein Text</param>
        public void SetSuchText(string text)
        {
            // Assigning Text raises TextChanged synchronously. The flag makes the handler skip the
            // background change, the view refresh and the recount while the text is set from code.
            this.myDoNotRefreshCvs = true;
            this.tbSuche.Text = text;
            this.myDoNotRefreshCvs = false;
        }

        /// <summary>
        /// Method to call from Caller
        /// </summary>
        /// <param name="ereignis"><see cref="Task{TResult}"/> of type <see cref="CollectionTask"/></param>
        public void SetTask(Task<CollectionTask> ereignis)
        {
            this.myListenTask = ereignis;

            // A null task leaves the state unchanged, and Loaded then clears Busy.
            if (this.myListenTask != null)
            {
                this.Busy = true;
                // The continuation runs on the synchronization context current at this call, so
                // this must be called on the UI thread for LongAktualisiereNachTask to touch
                // controls. If the task faults or is cancelled, the list is not replaced, Busy is
                // cleared and a fault is shown to the user.
                this.myListenTask.ContinueWith(
                    t =>
                        {
                            if (t.Status != TaskStatus.RanToCompletion)
                            {
                                this.Busy = false;
                                if (t.IsFaulted)
                                {
                                    MessageBox.Show(t.Exception.GetBaseException().Message);
                                }

                                return;
                            }

                            this.LongAktualisiereNachTask(t.Result);
                        },
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// Überschreibbare Methode. Unchecks every record that the search shows.
        /// </summary>
        public virtual void UNCheckAll()
        {
            this.SetzeIsChecked(false);
        }

        /// <summary>
        /// Überschreibbare Methode
        /// </summary>
        public virtual void WindowCloses()
        {
        }

        /// <summary>
        /// Überschreibbare Methode
        /// </summary>
        public virtual void WindowLoaded()
        {
        }

        /// <summary>
        /// Methode zum Umschalten der Sortierung
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"><see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void BtnAscendingClick(object sender, RoutedEventArgs e)
        {
            // The two toggles work as a pair. Clicking the checked Aufsteigend unchecks it and
            // checks Absteigend.
            this.btnDescending.IsChecked = !this.btnAscending.IsChecked;

            this.ChangeSorting();
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            this.myRueckgabe = null;
            this.Close();
        }

        /// <summary>
        /// Methode zum Umschalten der Sortierung
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"><see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void BtnDescendingClick(object sender, RoutedEventArgs e)
        {
            this.btnAscending.IsChecked = !this.btnDescending.IsChecked;

            this.ChangeSorting();
        }

        /// <summary>
        /// Event OK
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"><see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            this.SetRueckgabe();

            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the btnSelectAll control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="RoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void BtnSelectAllClick(object sender, RoutedEventArgs e)
        {
            // Detaching and reattaching the DataContext makes the bindings re-read values changed
            // by CheckAll, even when the items raise no change notification.
            this.DataContext = null;
            this.CheckAll();

            this.DataContext = this;
        }

        /// <summary>
        /// Handles the Click event of the btnUnselectAll control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="RoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void BtnUnselectAllClick(object sender, RoutedEventArgs e)
        {
            // Detaching and reattaching the DataContext makes the bindings re-read values changed
            // by UNCheckAll.
            this.DataContext = null;
            this.UNCheckAll();

            this.DataContext = this;
        }

        /// <summary>
        /// Sortierung ändern
        /// </summary>
        private void ChangeSorting()
        {
            CollectionViewSource viewSource = (CollectionViewSource)this.FindResource("myCollectionSource");
            // Cleared first so exactly one sort description exists. Example: with Absteigend
            // checked, the view holds only (SortField, Descending).
            viewSource.SortDescriptions.Clear();
            SortDescription sortierung = new SortDescription
                                             {
                                                 PropertyName = this.mySortField,
                                                 Direction = ListSortDirection.Ascending
                                             };

            // IsChecked is nullable, and only an explicit true switches to descending.
            if (this.btnDescending.IsChecked == true)
            {
                sortierung.Direction = ListSortDirection.Descending;
            }

            viewSource.SortDescriptions.Add(sortierung);
            // View is null until the source is bound, so no refresh is attempted then. The refresh
            // also re-applies the filter.
            if (viewSource.View != null)
            {
                viewSource.View.Refresh();
            }
        }

        /// <summary>
        /// Handles the Filter event of the CollectionViewSource control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FilterEventArgs"/> instance containing the event data.</param>
        private void CollectionViewSourceFilter(object sender, FilterEventArgs e)
        {
            e.Accepted = this.FindeSuchbegriff(this.tbSuche.Text, e.Item);
        }

        /// <summary>
        /// Handles the Click event of the createBarcode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void CreateBarcodeClick(object sender, RoutedEventArgs e)
        {
            FrmBarCode bc = new FrmBarCode();
            bc.ShowDialog();
        }

        /// <summary>
        /// Ereignis Closing auswerten
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> instance containing the event data.</param>
        private void FrmZuordnungenClosing(object sender, CancelEventArgs e)
        {
            // Relies on Loaded having run, because myAuswahl is only created there.
            this.myAuswahl.SuchText = this.tbSuche.Text;
            this.myAuswahl.ExpanderState = this.expOptionen.IsExpanded;
            // Settings are keyed by the runtime type name, so each derived dialog keeps its own
            // search text and expander state.
            this.myAuswahl.Save();
            this.WindowCloses();
        }

        /// <summary>
        /// Ereignis Loaded auswerten
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e"><see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void FrmZuordnungenLoaded(object sender, RoutedEventArgs e)
        {
            this.Busy = true;

            // The template is set before DataContext, so the items are rendered with it as soon as
            // the list binds.
            this.SetItemTemplate();

            this.DataContext = this;
            this.DatenListe.SelectionMode = SelectionMode.Single;

            // GetType().Name is the derived class name, which gives each subclass its own saved
            // settings.
            this.myAuswahl = new AuswahlDialogSettings(this.GetType().Name);
            this.expOptionen.IsExpanded = this.myAuswahl.ExpanderState;
            // The restored search text does not refresh the view here. It takes effect at the
            // refresh inside ChangeSorting below.
            this.SetSuchText(this.myAuswahl.SuchText);

            // The hook runs after the settings are restored, so a derived class sees the restored
            // search text and expander state.
            this.WindowLoaded();

            this.ChangeSorting();
            this.DatenListe.UnselectAll();

            this.AnzahlEintraege = this.DatenListe.Items.Count.ToString(CultureInfo.CurrentCulture);

            // With a task pending, the busy indicator stays on until LongAktualisiereNachTask
            // runs.
            if (this.myListenTask == null || this.myListenTask.IsCompleted)
            {
                this.Busy = false;
            }
        }

        /// <summary>
        /// Longs the aktualisiere nach task.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>Ergebnis aus Collection holen</returns>
        private bool LongAktualisiereNachTask(object result)
        {
            // Replacing Liste swaps the view's source. The sort and filter are applied again to
            // the new collection, and the count is taken afterwards.
            this.Liste = (result as CollectionTask).OwnCollection;
            this.DataContext = this;
            this.ChangeSorting();
            this.DatenListe.UnselectAll();
            this.Busy = false;

            this.AnzahlEintraege = this.DatenListe.Items.Count.ToString(CultureInfo.CurrentCulture);

            return true;
        }

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        private void NotifyPropertyChanged(string info)
        {
            // Null while nothing is subscribed, for example before any binding attaches.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Sets IsChecked, which every Key*Checked record has, on the records that pass the search.
        /// </summary>
        private void SetzeIsChecked(bool wert)
        {
            foreach (object item in (System.Collections.IEnumerable)this.Liste ?? new object[0])
            {
                if (this.FindeSuchbegriff(this.tbSuche.Text, item))
                {
                    item.GetType().GetProperty("IsChecked")?.SetValue(item, wert);
                }
            }
        }

        /// <summary>
        /// Sets the ItemTemplate.
        /// </summary>
        private void SetItemTemplate()
        {
            this.DatenListe.ItemTemplate = (DataTemplate)this.FindResource(this.myItemtemplate);
        }

        /// <summary>
        /// Wird beim Eintippen gestartet
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void TbSucheTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Set only while SetSuchText writes the text from code.
            if (this.myDoNotRefreshCvs)
            {
                return;
            }

            WpfHelper.SetTextBoxBackgroundWithText(sender);
            ((CollectionViewSource)this.FindResource("myCollectionSource")).View.Refresh();
            // Counts the items that pass the filter. Example: with 40 entries and 3 matching the
            // search text, this shows "3".
            this.AnzahlEintraege = this.DatenListe.Items.Count.ToString(CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
