using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Controls.Barcode;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaction logic for FrmObjekt.xaml
    /// </summary>
    public partial class FrmObjekt : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the file-tag list shown in the Dateien tab. On save, its result replaces
        /// ElementTags.
        /// </summary>
        ElementTaggingViewModel tagmodel;

        public FrmObjekt(KeyObjekt objekt, bool neu)
        {
            InitializeComponent();

            ResourceSingle.SetLanguageSupport(new LanguageSupport());

            //neuer Datensatz
            if (objekt == null)
            {
                myDatenObjekt = new KeyObjekt();
                // Every new object gets a barcode up front, so the Barcode tab is never bound to
                // empty text.
                myDatenObjekt.Barcode = KeyBarcodeHelper.GenerateCode();
            }
            else
            {
                //Barcode
                if (string.IsNullOrEmpty(objekt.Barcode))
                {
                    // This is set on the caller's object before cloning, so that object keeps the
                    // generated code even when the dialog is cancelled.
                    objekt.Barcode = KeyBarcodeHelper.GenerateCode();
                }

                //KeyObjekt kopieren, behalt den Schlüssel bei
                myDatenObjekt = FrmHelper.Clone(objekt);

            }

            // Bindings on the data and address tabs resolve against the clone. Edits reach the
            // caller only through AusgabeObjekt.
            DataContext = myDatenObjekt;

            //validation-check
            IsValid(this);

            // Built from the clone's tags. The neu flag is passed through unchanged.
            tagmodel = new ElementTaggingViewModel(myDatenObjekt.ElementTags, neu);

            // Overrides the inherited DataContext, so bindings inside the Dateien tab resolve
            // against tagmodel, not the KeyObjekt.
            tabTags.DataContext = tagmodel;

            //Fokus setzen auf Bezeichnung (zwecks ENTER-Weitergabe für Schnelleingabe)
            FocusManager.SetFocusedElement(this, tbBezeichnung);
        }

        /// <summary>
        /// Kapselung sonst erfolgt breaking changes bei Binding
        /// </summary>
        public KeyAdresse Adresse
        {
            get
            {
                // Reads through to the current working copy, so replacing DatenObjekt changes what
                // this returns.
                return myDatenObjekt.Adresse;
            }
            set
            {
                myDatenObjekt.Adresse = value;
                NotifyPropertyChanged("Adresse");
            }
        }

        /// <summary>
        /// Aktuelles Objekt
        /// </summary>
        KeyObjekt myDatenObjekt = null;

        /// <summary>
        /// Aktuelles Objekt
        /// </summary>
        public KeyObjekt DatenObjekt
        {
            get
            {
                return myDatenObjekt;
            }
            set
            {
                myDatenObjekt = value;
                NotifyPropertyChanged("Objekt");
            }
        }

        /// <summary>
        /// Resultat für den Aufrufen, reset im Cancel!
        /// </summary>
        KeyObjekt myAusgabeObjekt = null;

        public KeyObjekt AusgabeObjekt
        {

            get { return myAusgabeObjekt; }
        }

        #region INotifyPropertyChanged Members
        // Declare the event
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion PropertyChanged


        #region Event Handlers

        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Cleared so that a cancelled dialog leaves AusgabeObjekt null and drops every edit on
            // the working copy.
            myAusgabeObjekt = null; //resetting value on no action
            this.Close();
        }

        private bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null)
            {
                // Check if dependency object is valid.
                // NOTE: Validation.GetHasError works for controls that have validation rules attached 
                if (Validation.GetHasError(node))
                {
                    // The first error found ends the walk, and no further children are checked.
                    return false;
                }
            }

            // Validate all the bindings on the children
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                if (subnode is DependencyObject)
                {
                    //Recursive call with validation, Ende wenn null in Rekursion!
                    if (IsValid((DependencyObject)subnode) == false) return false;
                }
            }

            // All forms are valid
            return true;
        }


        #region Drag and Drop Helper

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                bool isIOFile = false;
                // Path.GetExtension keeps the dot and the case, so only an exact ".txt" counts.
                // Any other file sets isIOFile.
                foreach (string file in files)
                {
                    if (Path.GetExtension(file) != ".txt")
                    { isIOFile = true; }
                }

                if (isIOFile == false)
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }



        /// <summary>
        /// Drag and Drob des Listviews im Tab Dateitschlüssel
        /// </summary>
        private void listView_Drop(object sender, DragEventArgs e)
        {
            // The position is taken relative to the list, so the hit test below uses the list's
            // coordinates.
            Point pt = e.GetPosition(this.Dateiliste);

            HitTestResult hitTestResult = VisualTreeHelper.HitTest(this.Dateiliste, pt);

            //Abbruch, wenn der Punkt nicht auf der Dateiliste liegt
            if (hitTestResult == null)
            {
                // HitTest returns null when the point lies outside the list's visual bounds, and
                // the drop is then ignored.
                return;
            }

            //Daten an Helper übergeben
            string[] filenames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            // filenames is null when the drop carries no file list. It is handed over unchanged.
            tagmodel.ImportFileList(filenames);
        }


        #endregion


        /// <summary>
        /// NotifyPropertyChanged
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // Raise the event
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Re-evaluated on every command requery by walking the whole logical tree. OK stays
        /// disabled while any binding reports an error.
        /// </summary>
        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Check the validity of all the controls on the win
            e.CanExecute = IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //Übernahme des Objektes, hier keine Prüfung, Prüfung wird zuhor durchgeführt.
            myAusgabeObjekt = FrmHelper.Clone<KeyObjekt>(myDatenObjekt);

            // Tags are replaced after cloning, so the result holds the tag model's list instead of
            // the copy's original tags.
            myAusgabeObjekt.ElementTags = tagmodel.CreateResultFromListe();
            // Runs last, on the fully assembled result including the new tags.
            myAusgabeObjekt.CheckForEmpty();

            this.Close();
        }

        #endregion Event Handlers
    }
}
