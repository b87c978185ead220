/*
 * Searchable, sortable list dialog over CheckedString items. On load it restores the search text
 * and expander state from AuswahlDialogSettings keyed by the runtime type name, calls the
 * WindowLoaded hook, then sorts by Titel, which also refreshes the view so the restored filter
 * applies. Typing in tbSuche refreshes the view, and CollectionViewSourceFilter keeps the items
 * whose Titel contains the text. The two sort toggles swap the direction. OK stores the list items
 * in Rueckgabe, Cancel sets it to null, and the Closing handler saves the settings before calling
 * the WindowCloses hook.
 */
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Globale_Variablen;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Dieses Formular stellt eine durchsuchbare und sortierbare Liste zur Verfügung.
    /// Mit OK werden die angezeigten Elemente der Liste zurückgegeben,
    /// mit Abbrechen wird kein Wert zurückgegeben.
    /// </summary>
    public partial class FormInputAlt : System.Windows.Window
    {
        #region variablen

        /// <summary>
        /// Created in the Loaded handler; the Closing handler writes into it, so it relies on
        /// Loaded having run.
        /// </summary>
        private AuswahlDialogSettings myAuswahl;

        /// <summary>
        /// True only inside SetSuchText, so the TextChanged handler skips recoloring and refreshing
        /// while the text is set from code.
        /// </summary>
        private bool myDoNotRefreshCvs;

        private string myHelpMessage;
        private ObservableCollection<CheckedString> myliste;

        /// <summary>
        /// Null until OK is pressed, and set back to null by Cancel.
        /// </summary>
        private IEnumerable<CheckedString> myRueckgabe;

        #endregion variablen

        #region Properties

        public string HelpMessage
        {
            get { return myHelpMessage; }
            set { myHelpMessage = value; }
        }

        public ObservableCollection<CheckedString> Liste
        {
            get
            {
                return myliste;
            }
            set
            {
                myliste = value;
                // Raises PropertyChanged for Liste so that bindings against this window, which is
                // its own DataContext, pick up the new collection.
                NotifyPropertyChanged("Liste");
            }
        }

        public IEnumerable<CheckedString> Rueckgabe
        {
            get
            {
                return myRueckgabe;
            }
        }

        #endregion Properties

        #region virtuelleMethoden

        public virtual void CheckAll()
        {
        }

        //
        // -----------------------------------------------------------------------

        public virtual void DatenListeMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //Mouse Double Click
        }

        /// <summary>
        /// Case-insensitive substring test on Titel under the current culture, e.g. "sch" matches
        /// "Schlüssel". An empty search text gives IndexOf 0 and so accepts every item. An item
        /// that is not a CheckedString becomes null through the as-cast, and the Titel access then
        /// throws.
        /// </summary>
        public static bool FindeSuchbegriff(string suchText, object suchObjekt)
        {
            return (suchObjekt as CheckedString).Titel.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        //
        // -----------------------------------------------------------------------
        // -----------------------------------------------------------------------

        /// <summary>
        /// Setzt die Rückgabe auf die Elemente der Datenliste.
        /// </summary>
        public void SetRueckgabe()
        {
            // Cast is deferred, so the stored sequence reads DatenListe.Items each time it is
            // enumerated rather than once here.
            IEnumerable<CheckedString> Rueckgabe = DatenListe.Items.Cast<CheckedString>();
            this.myRueckgabe = Rueckgabe;
        }

        /// <summary>
        /// Setzt den Suchtext, ohne die Ansicht zu aktualisieren.
        /// </summary>
        /// <param name="text">Der Suchtext.</param>

        public void SetSuchText(string text)
        {
            // Setting Text raises TextChanged synchronously. With the flag set, the handler
            // returns at once; the flag is cleared afterwards so that typing refreshes again.
            myDoNotRefreshCvs = true;

            this.tbSuche.Text = text;

            myDoNotRefreshCvs = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FormInputAlt"/> Klasse.
        /// </summary>
        public FormInputAlt()
        {
            this.InitializeComponent();
        }

        private void BtnAscendingClick(object sender, RoutedEventArgs e)
        {
            // Keeps the two toggles opposite: checking ascending unchecks descending, and the
            // other way round.
            this.btnDescending.IsChecked = !this.btnAscending.IsChecked;
            ChangeSorting();
        }

        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            // Null marks the dialog as cancelled for a caller reading Rueckgabe.
            myRueckgabe = null;
            Close();
        }

        private void BtnDescendingClick(object sender, RoutedEventArgs e)
        {
            this.btnAscending.IsChecked = !this.btnDescending.IsChecked;
            ChangeSorting();
        }

        /// <summary>
        /// Übernimmt die Auswahl und schließt das Fenster.
        /// </summary>
        private void BtnOkClick(object sender, RoutedEventArgs e)
        {
            SetRueckgabe();
            Close();
        }

        private void ChangeSorting()
        {
            // Replaces any earlier sort with a single one on Titel. Only a btnDescending IsChecked
            // of exactly true gives descending; false or null gives ascending.
            CollectionViewSource source = (CollectionViewSource)this
                                                            .FindResource("myCollectionSource");

            source.SortDescriptions.Clear();

            SortDescription sort1 = new SortDescription();
            sort1.PropertyName = "Titel";
            sort1.Direction = ListSortDirection.Ascending;

            if (btnDescending.IsChecked == true)
                sort1.Direction = ListSortDirection.Descending;

            source.SortDescriptions.Add(sort1);

            if (source.View != null)
            {
                source.View.Refresh();
            }
        }

        private void CollectionViewSourceFilter(object sender, FilterEventArgs e)
        {
            // Filter muss angewendet werden
            e.Accepted = FindeSuchbegriff(this.tbSuche.Text, e.Item);
        }

        private void FrmImportAltClosing(object sender, CancelEventArgs e)
        {
            // Settings speichern
            this.myAuswahl.SuchText = this.tbSuche.Text;
            // Runs for OK and Cancel alike, since both call Close.
            this.myAuswahl.ExpanderState = this.expOptionen.IsExpanded;
            this.myAuswahl.Save();

            WindowCloses();
        }

        /// <summary>
        /// Wird beim Schließen des Fensters aufgerufen.
        /// </summary>
        public virtual void WindowCloses()
        {

        }

        /// <summary>
        /// Wird beim Laden des Fensters aufgerufen.
        /// </summary>
        public virtual void WindowLoaded()
        {

        }

        /// <summary>
        /// Order matters: SetSuchText restores the text without refreshing, WindowLoaded runs next,
        /// and the refresh in ChangeSorting then applies both the sort and the restored filter.
        /// Settings are keyed by GetType().Name, so each subclass keeps its own.
        /// </summary>
        private void FrmImportAltLoaded(object sender, RoutedEventArgs e)
        {
            // ViewModel als DataSource zuweisen [für Databinding]
            this.DataContext = this;

            // Kein Mehrfachauswahl erlaubt.
            DatenListe.SelectionMode = System.Windows.Controls.SelectionMode.Single;

            // Programmeinstellungen auslesen und wiederherstellen
            myAuswahl = new AuswahlDialogSettings(this.GetType().Name);
            this.expOptionen.IsExpanded = myAuswahl.ExpanderState;
            SetSuchText(myAuswahl.SuchText);

            WindowLoaded();
            ChangeSorting();
            DatenListe.UnselectAll();
        }
        // -----------------------------------------------------------------------

        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        // -----------------------------------------------------------------------

        private void TbSucheTextChanged(object sender, TextChangedEventArgs e)
        {
            if (myDoNotRefreshCvs)
            {
                return;
            }

            // Hintergrundfarbe setzen
            WpfHelper.SetTextBoxBackgroundWithText(sender);

            CollectionViewSource source = (CollectionViewSource)this
                                                            .FindResource("myCollectionSource");

            if (source.View != null)
            {
                // Refreshing re-runs the filter for every item against the new text.
                source.View.Refresh();
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Raised only through NotifyPropertyChanged, which skips it when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
