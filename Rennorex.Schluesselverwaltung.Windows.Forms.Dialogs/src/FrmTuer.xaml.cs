using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Controls.Barcode;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;


namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Dialog <c>FrmTuer</c> für das Verwalten eines Tuer.
    /// </summary>
    public partial class FrmTuer : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Die Variable <c>myDatenTuer</c> beinhaltet die Daten des Tuer.
        /// </summary>
        private KeyTuer myDatenTuer;
        
        /// <summary>
        /// Die Variable <c>myAusgabeTuer</c> wird benötigt um aus dem Dialog den akuten Zustand des Tuer zu bekommen.
        /// </summary>
        private KeyTuer myAusgabeTuer;
        private ElementTaggingViewModel tagmodel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Dieser Konstruktor ist für die Anzeige des Dialogs FrmTuer zuständig .
        /// </summary>
        /// <param name="tuer"> die Daten des Tuer</param>
        /// <param name="neu"> gibt an ob das Tuer neu ist</param>
        public FrmTuer(KeyTuer tuer,bool neu)
        {

            InitializeComponent();
            ResourceSingle.SetLanguageSupport(new LanguageSupport());

            if (tuer == null)
            {
                // A missing door is replaced by a new one that always carries a generated
                // Tuer barcode.
                myDatenTuer = new KeyTuer();
                myDatenTuer.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Tuer);
            }
            else
            {
                if (string.IsNullOrEmpty(tuer.Barcode))
                {
                    // The new Tuer code is written into the passed door before cloning,
                    // so the caller keeps it even after cancelling.
                    tuer.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Tuer);
                }
                // Edits go to the object returned by FrmHelper.Clone, not to the passed door.
                myDatenTuer = FrmHelper.Clone(tuer) ;
            }
            // Set before the tag model is created, so the tabs except Tags bind the door's fields.
            DataContext = myDatenTuer;
            IsValid(this);
            tagmodel = new ElementTaggingViewModel(myDatenTuer.ElementTags,neu);

            // A separate DataContext makes the Tags ListView bind Liste on the tag model; all
            // other tabs inherit the door.
            tabTags.DataContext = tagmodel;

            System.Windows.Input.FocusManager.SetFocusedElement(this, tbBezeichnung);
        }

        /// <summary>
        /// Zugriff auf die Adresse  des Tuer.
        /// </summary>
        public KeyAdresse Adresse 
        { 
            get => myDatenTuer.Adresse; 
            set
            {
                myDatenTuer.Adresse = value;
                NotifyPropertyChanged("Adresse");
            }
        }
        /// <summary>
        /// Daten des übergebenen Tuer.
        /// </summary>
        public KeyTuer DatenTuer
        {
            get => myDatenTuer;
            set
            {
                myDatenTuer = value;
                NotifyPropertyChanged("Tuer");
            }
        }

        /// <summary>
        /// Besitzt der ausgegebene Tuer keine Daten, kam es zu einem Fehler.
        /// </summary>
        public KeyTuer AusgabeTuer { get => myAusgabeTuer;}
        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Null is the cancel signal for the caller.
            this.myAusgabeTuer = null;
            this.Close();
        }

        /// <summary>
        /// Depth-first walk over the logical tree; the first element with a validation error makes
        /// the whole dialog invalid.
        /// </summary>
        private bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null)
            {
                // Check if dependency object is valid.
                // NOTE: Validation.GetHasError works for controls that have validation rules attached 
                if (Validation.GetHasError(node))
                {
                    return false;
                }
            }

            // Validate all the bindings on the children
            foreach (Object childElement in LogicalTreeHelper.GetChildren(node))
            {
                if (childElement is DependencyObject)
                {
                    if (!IsValid((DependencyObject)childElement)) { return false; }
                }
            }

            return true;
        }
        private void ListView_DragOver(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                bool istTextdatei = false;
                foreach (string file in files)
                {
                    string extension = System.IO.Path.GetExtension(file);
                    if (extension != ".txt")
                    {
                        istTextdatei = true;
                    }
                }
                if (!istTextdatei)
                {
                    e.Effects = System.Windows.DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
                return;
            }

            e.Effects = DragDropEffects.None;
        }




        private void listView_Drop(object sender, DragEventArgs e)
        {
            Point point = e.GetPosition(Dateiliste);

            // Verify that this is a valid drop
            HitTestResult hitTestResult = VisualTreeHelper.HitTest((Visual)Dateiliste, point);
            // No hit inside Dateiliste means no import.
            if (hitTestResult == null) return;


            // Retrieve the dragged data from e.Data (of type System.Windows.IDataObject) 
            String[] droppedData = e.Data.GetData(DataFormats.FileDrop, false) as string[];

            // droppedData can be null when the drag carries no file list.
            tagmodel.ImportFileList(droppedData);
        }
        /// <summary>
        /// Mit diesem Methodenaufruf werden Änderungen eines Objektes bekannt gegeben.
        /// </summary>
        /// <param name="info"> gibt an welches Objekt zu aktualisieren ist</param>
        private void NotifyPropertyChanged(String info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Re-evaluated whenever WPF requeries commands, so OK stays disabled until every
            // validated field passes.
            e.CanExecute = IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A second clone keeps the returned door apart from the object the controls are still
            // bound to.
            myAusgabeTuer = FrmHelper.Clone(myDatenTuer) ;
            // ElementTags are replaced by the tag model's list, since the bound copy only holds
            // the tags the dialog opened with.
            myAusgabeTuer.ElementTags =
                tagmodel.CreateResultFromListe();

            myAusgabeTuer.CheckForEmpty();
            Close();
        }
    }
}
