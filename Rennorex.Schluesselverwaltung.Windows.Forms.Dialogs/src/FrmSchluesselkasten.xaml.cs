using System;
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
    /// Dialog <c>FrmSchluesselkasten</c> für das Verwalten eines Schluesselkasten.
    /// </summary>
    public partial class FrmSchluesselkasten : Window
    {
        /// <summary>
        /// Die Variable "myAusgabeSchluesselkasten" wird benötigt um aus dem Dialog den akuten Zustand des Schluesselkasten zu bekommen.
        /// </summary>
        private KeySchluesselkasten myAusgabeSchluesselkasten;
        /// <summary>
        /// Die Variable "myDatenSchluesselkasten" beinhaltet die Daten des Schluesselkasten.
        /// </summary>
        private KeySchluesselkasten myDatenSchluesselkasten;
        private ElementTaggingViewModel tagmodel;

        /// <summary>
        /// Dieser Konstruktor ist für die Anzeige des Dialogs FrmSchluesselkasten zuständig .
        /// </summary>
        /// <param name="schluesselkasten"> die Daten des Schluesselkasten </param>
        /// <param name="neu"> gibt an ob der Schluesselkasten neu ist </param>
        public FrmSchluesselkasten(KeySchluesselkasten schluesselkasten, bool neu)
        {
            InitializeComponent();
            ResourceSingle.SetLanguageSupport(new LanguageSupport()); 

            if (schluesselkasten == null)
            {
                // Without an input a new cabinet is created, and it always gets a freshly
                // generated Schluesselkasten barcode.
                myDatenSchluesselkasten = new KeySchluesselkasten();
                myDatenSchluesselkasten.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten);
            }
            else
            {
                if (string.IsNullOrEmpty(schluesselkasten.Barcode))
                {
                    // The generated code is assigned to the passed object itself, before cloning,
                    // so the caller sees it even if the dialog is cancelled.
                    schluesselkasten.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten);
                }
                // All bindings work on the object returned by FrmHelper.Clone, not on the passed
                // one.
                myDatenSchluesselkasten = FrmHelper.Clone<KeySchluesselkasten>(schluesselkasten) ;
            }
            
            // Set before the tag model, so every tab except Tags inherits the cabinet as its
            // binding source.
            this.DataContext = myDatenSchluesselkasten;
            IsValid(this);
            // The tag model starts from the cabinet's current ElementTags; on saving, its list
            // replaces them.
            tagmodel = new ElementTaggingViewModel(myDatenSchluesselkasten.ElementTags,neu);

            // The Tags tab gets its own DataContext, so the ListView binds Liste on the tag model
            // while the other tabs bind the cabinet.
            tabTags.DataContext = tagmodel;

            System.Windows.Input.FocusManager.SetFocusedElement(this, tbBezeichnung);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Besitzt der ausgegebene Schluesselkasten keine Daten, kam es zu einem Fehler.
        /// </summary>
        public KeySchluesselkasten AusgabeSchluesselkasten { get => myAusgabeSchluesselkasten;}

        /// <summary>
        /// Daten des übergebenen Schluesselkasten.
        /// </summary>
        public KeySchluesselkasten DatenSchluesselkasten
        {
            get => myDatenSchluesselkasten;
            set
            {
                myDatenSchluesselkasten = value;
                NotifyPropertyChanged("Schluesselkasten");
            }
        }

        /// <summary>
        /// Zugriff auf die Adresse des Schluesselkasten.
        /// </summary>
        public KeyAdresse Standort 
        { 
            get => myDatenSchluesselkasten.Standort; 
            set
            {
                myDatenSchluesselkasten.Standort = value;
                NotifyPropertyChanged("Standort");
            }
        }


        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null output tells the caller the dialog was cancelled; it is also null if the
            // window closes before any save.
            myAusgabeSchluesselkasten = null;
            this.Close();
        }
        /// <summary>
        /// Walks the logical tree depth-first and stops at the first element with a validation
        /// error. Only bindings with validation attached, such as Bezeichnung with
        /// ValidatesOnDataErrors, can report one.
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
           
                // Data without a file list never gets a drop effect.
                e.Effects = DragDropEffects.None;
        }




        private void listView_Drop(object sender, DragEventArgs e)
        {
            Point point = e.GetPosition(Dateiliste);

            // Verify that this is a valid drop
            HitTestResult hitTestResult = VisualTreeHelper.HitTest((Visual)Dateiliste, point);
            // A null hit test result means the drop point lies outside the list, so nothing is
            // imported.
            if (hitTestResult == null) return;


            // Retrieve the dragged data from e.Data (of type System.Windows.IDataObject) 
            String[] droppedData = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            
            // droppedData is null when the dragged data holds no file list, because of the as
            // cast.
            tagmodel.ImportFileList(droppedData);
        }


        /// <summary>
        /// Mit diesem Methodenaufruf werden Änderungen eines Objektes bekannt gegeben.
        /// </summary>
        /// <param name="info"> gibt an welches Objekt zu aktualisieren ist</param>
        private void NotifyPropertyChanged(String info)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF requeries this on input, so the OK button and the Enter key stay disabled while
            // any field is invalid.
            e.CanExecute = IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The result is cloned again, so the returned cabinet is a separate object from the
            // one still bound to the controls.
            myAusgabeSchluesselkasten = FrmHelper.Clone<KeySchluesselkasten>(myDatenSchluesselkasten) ;
            // Tags are taken from the tag model, because the bound copy's ElementTags only held
            // the list the dialog started with.
            myAusgabeSchluesselkasten.ElementTags = tagmodel.CreateResultFromListe();
            myAusgabeSchluesselkasten.CheckForEmpty();
            Close();
        }
    }
}
